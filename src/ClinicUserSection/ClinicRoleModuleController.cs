/*
 * Reads and saves the modules assigned to one clinic role. Reads take the clinic and role ids from
 * the route, and saves also forward the current manager id from the base controller to the module
 * service.
 */
using ClinicMangerService.ClinicUserSection;
using ClinicMangerViewModel.ClinicUserSection;
using Microsoft.AspNetCore.Mvc;

namespace ClinicMangerServer.Controllers.ClinicUserSection
{
    public class ClinicRoleModuleController : ApiBaseController
    {
        #region Ctor
        private readonly IClinicRoleModuleService clinicRoleModuleService;

        public ClinicRoleModuleController(IClinicRoleModuleService clinicRoleModuleService)
        {
            this.clinicRoleModuleService = clinicRoleModuleService;
        }
        #endregion

        #region Public Methods
        [HttpGet]
        [Route("{clinicId}/{clinicRoleId}")]
        public async Task<IActionResult> GetById(int clinicId, int clinicRoleId)
        {
            var result = await clinicRoleModuleService.GetClinicRoleModule(clinicId, clinicRoleId);
            return Ok(result);
        }

        [HttpPost]
        public async Task<IActionResult> Save(ClinicRoleModuleViewModel model)
        {
            var result = await clinicRoleModuleService.Save(model, MangerId);

            // The service reports failure with -1, which becomes 400. Any other value, for example
            // 0 or 5, becomes a 200 with an empty body, so the number itself never reaches the
            // client.
            return result != -1 ? Ok() : BadRequest();
        }
        #endregion
    }
}

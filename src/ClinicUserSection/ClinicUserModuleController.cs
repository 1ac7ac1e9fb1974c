/*
 * Reads and saves the modules assigned to one clinic user. The clinic id and the string user id
 * come from the route, and saves also pass the manager id from the base controller to the
 * user-module service.
 */
using ClinicMangerService.ClinicUserSection;
using ClinicMangerViewModel.ClinicUserSection;
using Microsoft.AspNetCore.Mvc;

namespace ClinicMangerServer.Controllers.ClinicUserSection
{
    public class ClinicUserModuleController : ApiBaseController
    {
        #region Ctor
        private readonly IClinicUserModuleService clinicUserModuleSer;

        public ClinicUserModuleController(IClinicUserModuleService clinicUserModuleService)
        {
            this.clinicUserModuleSer = clinicUserModuleService;
        }
        #endregion

        #region Public Methods
        [HttpGet]
        [Route("{clinicId}/{clinicUserId}")]
        public async Task<IActionResult> GetById(int clinicId, string clinicUserId)
        {
            // Unlike the permission lookup, this read passes no manager id, and any result,
            // including null, is returned as 200.
            var result = await clinicUserModuleSer.GetClinicUserModule(clinicId, clinicUserId);
            return Ok(result);
        }

        [HttpPost]
        public async Task<IActionResult> Save(ClinicUserModuleViewModel model)
        {
            var result = await clinicUserModuleSer.Save(model, MangerId);

            // -1 from the service answers 400; any other value answers 200 with an empty body, and
            // the value is discarded.
            return result != -1 ? Ok() : BadRequest();
        }
        #endregion
    }
}

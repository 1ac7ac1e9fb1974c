using ClinicMangerService.ClinicUserSection;
using ClinicMangerViewModel.ClinicUserSection;
using Microsoft.AspNetCore.Mvc;

namespace ClinicMangerServer.Controllers.ClinicUserSection
{
    /// <summary>
    /// Assigns modules to a single clinic user within a clinic.
    /// </summary>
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
        [Route("{ClinicId}/{clincUserId}")]
        public async Task<IActionResult> GetById(int ClinicId, string clincUserId)
        {
            // Always returns 200, even when the user has nothing assigned in that clinic.
            var x = await clinicUserModuleSer.GetClinicUserModule(ClinicId, clincUserId);
            return Ok(x);
        }

        [HttpPost]
        public async Task<IActionResult> Save(ClinicUserModuleViewModel model)
        {
            var result = await clinicUserModuleSer.Save(model, MangerId);

            // Only the -1 sentinel becomes 400. Zero or any other count is success.
            return result != -1 ? Ok() : BadRequest();
        }
        #endregion
    }
}

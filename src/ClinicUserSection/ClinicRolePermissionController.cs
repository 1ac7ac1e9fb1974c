/*
 * Reads and saves the permissions of one clinic role through the permission service. Both actions
 * forward the current manager id from the base controller, so the service can scope or record the
 * operation.
 */
using ClinicMangerService.ClinicUserSection;
using ClinicMangerViewModel.ClinicUserSection;
using Microsoft.AspNetCore.Mvc;

namespace ClinicMangerServer.Controllers.ClinicUserSection
{
    public class ClinicRolePermissionController : ApiBaseController
    {
        #region Ctor
        private readonly IClinicRolePermissionService clinicRolePermissionService;

        public ClinicRolePermissionController(IClinicRolePermissionService clinicRolePermissionService)
        {
            this.clinicRolePermissionService = clinicRolePermissionService;
        }
        #endregion

        #region Public Methods
        [HttpGet]
        [Route("{id}")]
        public async Task<IActionResult> GetById(int id)
        {
            // The route id goes to the service together with MangerId, and whatever the service
            // returns, including null, is sent back as a 200.
            var result = await clinicRolePermissionService.GetClinicRolePermission(id, MangerId);
            return Ok(result);
        }

        [HttpPost]
        public async Task<IActionResult> Save(ClinicRolePermissionSaveViewModel model)
        {
            int result = await clinicRolePermissionService.Save(model, MangerId);

            // A result of -1 answers 400; any other integer answers 200 with no body, so callers
            // only learn whether the save succeeded.
            return result != -1 ? Ok() : BadRequest();
        }
        #endregion
    }
}

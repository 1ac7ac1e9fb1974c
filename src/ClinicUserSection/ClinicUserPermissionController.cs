/*
 * Reads and saves the direct permissions of one clinic user through the user-permission service.
 * Both actions forward MangerId from the base controller.
 */
using ClinicMangerService.ClinicUserSection;
using ClinicMangerViewModel.ClinicUserSection;
using Microsoft.AspNetCore.Mvc;

namespace ClinicMangerServer.Controllers.ClinicUserSection
{
    public class ClinicUserPermissionController : ApiBaseController
    {
        #region Ctor
        private readonly IClinicUserPermissionService clinicUserPermissionSer;

        public ClinicUserPermissionController(IClinicUserPermissionService clinicUserPermissionService)
        {
            this.clinicUserPermissionSer = clinicUserPermissionService;
        }
        #endregion

        #region Public Methods
        [HttpGet]
        [Route("{id}")]
        public async Task<IActionResult> GetById(string id)
        {
            // The string user id and the manager id go to the service, and its answer is returned
            // as 200 whether or not it holds data.
            var result = await clinicUserPermissionSer.GetClinicUserPermission(id, MangerId);
            return Ok(result);
        }

        [HttpPost]
        public async Task<IActionResult> Save(ClinicUserPermissionSaveViewModel model)
        {
            var result = await clinicUserPermissionSer.Save(model, MangerId);

            // Only -1 signals failure and answers 400; other values answer 200 with no body.
            return result != -1 ? Ok() : BadRequest();
        }
        #endregion
    }
}

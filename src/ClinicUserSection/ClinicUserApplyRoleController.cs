/*
 * Applies a clinic role to users in one POST call, passing the request model and the current
 * manager id to the apply-role service and turning its integer result into a status code.
 */
using ClinicMangerService.ClinicUserSection;
using ClinicMangerViewModel.ClinicUserSection;
using Microsoft.AspNetCore.Mvc;

namespace ClinicMangerServer.Controllers.ClinicUserSection
{
    public class ClinicUserApplyRoleController : ApiBaseController
    {
        #region Ctor
        private readonly IClinicUserApplyRoleService clinicUserApplyRoleService;

        public ClinicUserApplyRoleController(IClinicUserApplyRoleService clinicUserApplyRoleService)
        {
            this.clinicUserApplyRoleService = clinicUserApplyRoleService;
        }
        #endregion

        #region Public Methods
        [HttpPost]
        public async Task<IActionResult> Apply(ApplyClinicRoleViewModel model)
        {
            var result = await clinicUserApplyRoleService.ApplyRole(model, MangerId);

            // Only -1 counts as failure and answers 400; every other result, including 0, answers
            // 200 with no body.
            return result != -1 ? Ok() : BadRequest();
        }
        #endregion
    }
}

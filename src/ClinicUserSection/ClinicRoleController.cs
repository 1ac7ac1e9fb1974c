/*
 * Serves the clinic role endpoints. The generic base controller, typed on the role entity, its
 * view model and the role service, supplies the shared actions, and this class adds a lookup of
 * the roles that belong to one clinic.
 */
using ClinicMangerService.ClinicUserSection;
using ClinicMangerViewModel.ClinicUserSection;
using HealthyPlusModel.ClinicUserSection;
using Microsoft.AspNetCore.Mvc;

namespace ClinicMangerServer.Controllers.ClinicUserSection
{
    public class ClinicRoleController : ApiBaseBusinessController<ClinicRole, ClinicRoleViewModel, IClinicRoleService>
    {
        #region Ctor
        private readonly IClinicRoleService clinicRoleService;

        public ClinicRoleController(IClinicRoleService service)
        {
            // The same service instance is stored in the inherited ser member and in a typed
            // field, so base actions and GetByClinicId use one service.
            ser = service;
            clinicRoleService = service;
        }
        #endregion

        #region Public Methods
        [HttpGet]
        [Route("{clinicId}")]
        public async Task<IActionResult> GetByClinicId(int clinicId)
        {
            var result = await clinicRoleService.GetByClinicId(clinicId, MangerId);
            return Ok(result);
        }
        #endregion
    }
}

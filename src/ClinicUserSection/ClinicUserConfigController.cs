/*
 * Reads and replaces the configuration entries of one clinic user, whose id is a string, through
 * the config service.
 */
using ClinicMangerService.ClinicUserSection;
using ClinicMangerViewModel.ClinicUserSection;
using Microsoft.AspNetCore.Mvc;

namespace ClinicMangerServer.Controllers.ClinicUserSection
{
    public class ClinicUserConfigController : ApiBaseController
    {
        #region Ctor
        private readonly IClinicUserConfigService service;

        public ClinicUserConfigController(IClinicUserConfigService service)
        {
            this.service = service;
        }
        #endregion

        #region Public Methods
        [HttpGet]
        [Route("{id}")]
        public async Task<IActionResult> GetById(string id)
        {
            // The id is passed through unchanged, with no manager id, and any result, even null,
            // comes back as 200.
            var result = await service.GetClinicUserConfig(id);
            return Ok(result);
        }

        [HttpPost]
        [Route("{clinicUserId}")]
        public async Task<IActionResult> Save(string clinicUserId, List<ClinicUserConfigViewModel> list)
        {
            // The user id comes from the route and the entries from the body, so the whole list is
            // saved for that one user in a single call.
            var result = await service.Save(list, clinicUserId, MangerId);

            // A null result answers 400; any non-null result, even an empty one, answers 200
            // without echoing it.
            return result != null ? Ok() : BadRequest();
        }
        #endregion
    }
}

/*
 * Manages manager accounts: search, lookup, insert, edit, delete, password change and photo
 * upload. Every action sends the current MangerId from the base controller to the management
 * service together with the request data. Null results from search, lookup, insert and edit, and
 * false results from delete, password change and photo upload, all answer 400.
 */
using ClinicMangerService.MangerSection;
using ClinicMangerViewModel.MangerSection;
using HealthyPlusCore.Models.Security;
using Microsoft.AspNetCore.Mvc;

namespace ClinicMangerServer.Controllers.MangerSection
{
    public class MangerController : ApiBaseController
    {
        #region Ctor
        private readonly IMangerManagementService service;

        public MangerController(IMangerManagementService service)
        {
            this.service = service;
        }
        #endregion

        #region Public Methods
        [HttpPost]
        public async Task<IActionResult> Search(MangerSearchModel model)
        {
            // The calling manager's id is passed into the search, so the service can limit or mark
            // results for that caller; a null result answers 400.
            var result = await service.Search(model, MangerId);
            if (result == null) { return BadRequest(); }
            return Ok(result);
        }

        [HttpGet]
        [Route("{id}")]
        public async Task<IActionResult> GetById(string id)
        {
            var result = await service.GetById(id, MangerId);
            return result != null ? Ok(result) : BadRequest();
        }

        [HttpPost]
        public async Task<IActionResult> Insert(MangerManagementViewModel model)
        {
            var result = await service.Insert(model, MangerId);
            if (result == null) { return BadRequest(); }
            return Ok(result);
        }

        [HttpPut]
        public async Task<IActionResult> Edit(MangerManagementViewModel model)
        {
            var result = await service.Edit(model, MangerId);
            if (result == null) { return BadRequest(); }
            return Ok(result);
        }

        [HttpDelete]
        [Route("{id}")]
        public async Task<IActionResult> Delete(string id)
        {
            // The service returns a bool; false answers 400, and true is echoed as the body of a
            // 200.
            var result = await service.Delete(id, MangerId);
            if (!result) { return BadRequest(); }
            return Ok(result);
        }

        [HttpPost]
        public async Task<IActionResult> ChangePassword(ChangeMangerLoginCreditional model)
        {
            // On success only an empty 200 is returned, so the password never travels back in the
            // response.
            var result = await service.ChangePassword(model, MangerId);
            if (!result) { return BadRequest(); }
            return Ok();
        }

        /// <summary>
        /// The JSON content type makes the plain status messages below go out as JSON strings, and
        /// DisableRequestSizeLimit lifts the server's body size cap so large image payloads in the
        /// model are accepted.
        /// </summary>
        [Produces("application/json")]
        [HttpPost]
        [DisableRequestSizeLimit]
        public virtual async Task<IActionResult> UpdatePhoto(UpdateUserPhotoModel model)
        {
            // The bool from the service picks between the fixed success text with 200 and the
            // fixed failure text with 400.
            var result = await service.UpdatePhoto(model, MangerId);
            if (result)
            {
                return Ok("Image updated successfully.");
            }
            else
            {
                return BadRequest("Failed to update image.");
            }
        }
        #endregion
    }
}

/*
 * Manages clinic users: create, edit, search, password change, activation state, single lookup and
 * active-doctor lists per clinic. Most actions pass MangerId from the base controller to the user
 * service with the request data and map a null or false result to the response. Search and the
 * doctor lookups do not pass the manager id.
 */
using ClinicMangerService.ClinicUserSection;
using ClinicMangerViewModel.ClinicUserSection;
using HealthyPlusCore.Models;
using Microsoft.AspNetCore.Mvc;

namespace ClinicMangerServer.Controllers.ClinicUserSection
{
    public class ClinicUserController : ApiBaseController
    {
        #region Ctor
        private readonly IClinicUserService service;

        public ClinicUserController(IClinicUserService clinicUserService)
        {
            this.service = clinicUserService;
        }
        #endregion

        #region Public Methods
        [HttpPost]
        public async Task<IActionResult> Insert(ClinicUserViewModel model)
        {
            var result = await service.Insert(model, MangerId);
            // Null from the service means the insert failed and answers 400; otherwise the created
            // result is returned in the 200 body.
            if (result == null) { return BadRequest(); }
            return Ok(result);
        }

        [HttpPut]
        public async Task<IActionResult> Edit(ClinicUserViewModel model)
        {
            var result = await service.Edit(model, MangerId);
            if (result == null) { return BadRequest(); }
            return Ok(result);
        }

        /// <summary>
        /// The service's search result is returned directly rather than wrapped in IActionResult,
        /// so a null result is not turned into 400.
        /// </summary>
        [HttpPost]
        public async Task<SearchResponseViewModel> Search(ClinicUserSearchModel model)
        {
            var result = await service.Search(model);
            return result;
        }

        /// <summary>
        /// The bool from the service is written as the response body, so a failed update still
        /// answers 200 with false.
        /// </summary>
        [HttpPost]
        public async Task<bool> UpdatePassword(UpdatePasswordViewModel model)
        {
            var result = await service.UpdatePassword(model, MangerId);

            return result;
        }

        /// <summary>
        /// Deactivation is reached by a GET with the user id in the path, and the outcome is a true
        /// or false body, not a status code.
        /// </summary>
        [HttpGet]
        [Route("{id}")]
        public async Task<bool> DeactiveClinicUser(string id)
        {
            var result = await service.DeactiveClinicUser(id, MangerId);

            return result;
        }

        /// <summary>
        /// isActive binds from the path segment, so ".../7/false" deactivates and ".../7/true"
        /// activates; the bool result is returned as the body.
        /// </summary>
        [HttpGet]
        [Route("{id}/{isActive}")]
        public async Task<bool> SetActiveStatus(string id, bool isActive)
        {
            var result = await service.SetActiveStatus(id, isActive, MangerId);

            return result;
        }

        [HttpGet]
        [Route("{id}")]
        public async Task<IActionResult> GetById(string id)
        {
            var result = await service.GetById(id, MangerId);
            // A missing user comes back as 400, not 404.
            return result != null ? Ok(result) : BadRequest();
        }

        [HttpGet]
        [Route("{clinicId}")]
        public async Task<IActionResult> GetDoctorsByClinic(int clinicId)
        {
            var result = await service.GetActiveDoctorsByClinic(clinicId);
            return Ok(result);
        }

        /// <summary>
        /// This action and GetDoctorsByClinic make the same service call, so the
        /// "Doctors/{clinicId}" route returns exactly what the other route returns.
        /// </summary>
        [HttpGet("Doctors/{clinicId}")]
        public async Task<IActionResult> GetDoctorsByClinicLegacy(int clinicId)
        {
            var result = await service.GetActiveDoctorsByClinic(clinicId);
            return Ok(result);
        }
        #endregion
    }
}

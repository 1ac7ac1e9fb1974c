/*
 * Serves clinic stock records over HTTP by passing view models and ids to IClinicStockService,
 * mapping a null result to 400 Bad Request and anything else to 200 OK. Insert fetches the next
 * stock code for the model's clinic and writes it into the model before saving. Edit always clears
 * the deletion markers before saving. Insert, Edit and Deactivate pass MangerId to the service.
 */
using ClinicMangerService.ClinicSection;
using ClinicMangerViewModel.ClinicSection;
using DraleTecModel.ClinicSection;
using Microsoft.AspNetCore.Mvc;
namespace ClinicMangerServer.Controllers.ClinicSection
{
    public class ClinicStockController : ApiBaseBusinessController<ClinicStock, ClinicStockViewModel, IClinicStockService>
    {
        public ClinicStockController(IClinicStockService service)
        {
            ser = service;
        }

        [HttpPost]
        public override async Task<IActionResult> Insert(ClinicStockViewModel model)
        {
            // Any client-supplied Code is overwritten by the code the service generates for this
            // ClinicId.
            var code = await ser.NextCode<ClinicStock>(model.ClinicId);
            model.Code = code;
            var result = await ser.Insert(model, MangerId);
            if (result == null)
            {
                return BadRequest();
            }
            return Ok(result);
        }

        [HttpPut]
        public override async Task<IActionResult> Edit(ClinicStockViewModel model)
        {
            // Editing a stock record reactivates it: IsDeleted becomes false and DeletedDate null
            // before the service sees it.
            model.IsDeleted = false;
            model.DeletedDate = null;
            var result = await ser.Edit(model, MangerId);
            if (result == null)
            {
                return BadRequest();
            }
            return Ok(result);
        }
        [HttpDelete]
        [Route("{id}")]
        public async Task<IActionResult> Deactivate(int id)
        {
            // A null result here still yields 200 OK, unlike Insert and Edit.
            var result = await ser.Deactivate(id, MangerId);
            return Ok(result);
        }
        [HttpGet]
        [Route("{id}")]
        public virtual async Task<IActionResult> GetByClinicId(int id)
        {
            var result = await ser.GetByClinicId(id);
            if (result == null)
            {
                return BadRequest();
            }
            return Ok(result);
        }

        [HttpGet]
        [Route("{clinicId}")]
        public async Task<IActionResult> GetAllSimple(int clinicId)
        {
            // The clinicId route value goes straight to the service, and the result is returned
            // without a null check.
            var result = await ser.GetAllSimple(clinicId);
            return Ok(result);
        }
    }
}

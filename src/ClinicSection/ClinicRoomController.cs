/*
 * Serves clinic rooms over HTTP by passing view models and ids to IClinicRoomService, mapping a
 * null result to 400 Bad Request and anything else to 200 OK. Insert asks the service for the next
 * room code within the model's clinic before saving. Edit clears the deletion markers before
 * saving. Insert, Edit and Deactivate pass MangerId along with the data.
 */
using ClinicMangerService.ClinicSection;
using ClinicMangerViewModel.ClinicSection;
using DraleTecModel.ClinicSection;
using Microsoft.AspNetCore.Mvc;
namespace ClinicMangerServer.Controllers.ClinicSection
{
    public class ClinicRoomController : ApiBaseBusinessController<ClinicRoom, ClinicRoomViewModel, IClinicRoomService>
    {
        public ClinicRoomController(IClinicRoomService service)
        {
            ser = service;
        }
        [HttpPost]
        public override async Task<IActionResult> Insert(ClinicRoomViewModel model)
        {
            // The code is requested for the model's ClinicId and replaces any Code the client
            // sent.
            var code = await ser.NextCode<ClinicRoom>(model.ClinicId);
            model.Code = code;
            var result = await ser.Insert(model, MangerId);
            if (result == null)
            {
                return BadRequest();
            }
            return Ok(result);
        }

        [HttpPut]
        public override async Task<IActionResult> Edit(ClinicRoomViewModel model)
        {
            // Saving through Edit restores the room as active, with IsDeleted false and
            // DeletedDate null, whatever the client sent.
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
            // Unlike Insert and Edit, this returns 200 OK even when the service result is null.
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

        [HttpPost]
        public async Task<IActionResult> GetAllRoomByBranchSimple(List<int> branchList)
        {
            // The result goes back with 200 OK without the null check that GetByClinicId does.
            var result = await ser.GetAllRoomByBranchSimple(branchList);
            return Ok(result);
       }

    }
}

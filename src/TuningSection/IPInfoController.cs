using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;

namespace ClinicMangerServer.Controllers.TuningSection
{
    public class IPInfoController(ClinicMangerService.TuningSection.IIPInfoService ser) : ApiBaseController
    {
        ClinicMangerService.TuningSection.IIPInfoService db = ser;
        [HttpGet("{ip}")]
        public async Task<IActionResult> Get(string ip)
        {
            HealthyPlusModel.TuningSection.IPInfo? s;
            // The lookup is scoped to the signed-in manager's id, so one account never sees
            // another's stored entries.
            HealthyPlusModel.TuningSection.IPInfo? x = await db.IPInfo(ip, MangerId);
            s =  x ;
            // A null lookup result maps to 400 rather than 404, so callers cannot tell an unknown
            // address from a malformed request.
            if (s == null)
            {
                return BadRequest();
            }
            return Ok(s);
        }
    }
}

/*
 * Serves GET requests with an IP in the route, passing it and the inherited MangerId to the
 * service, and returns what the service finds.
 */
using ClinicMangerService.TuningSection;
using Microsoft.AspNetCore.Mvc;

namespace ClinicMangerServer.Controllers.TuningSection
{
    public class IPInfoController(IIPInfoService service) : ApiBaseController
    {
        [HttpGet("{ip}")]
        public async Task<IActionResult> Get(string ip)
        {
            var info = await service.IPInfo(ip, MangerId);
            // A null result from the service yields 400 rather than 404.
            if (info == null)
            {
                return BadRequest();
            }
            return Ok(info);
        }
    }
}

/*
 * Queries the log of external API calls through its search service. It offers a filtered search, a
 * search for option values using the same model and a lookup by correlation id. A null result from
 * the service answers 400; any other result answers 200 with the data.
 */
using Chronicle.Model.Search;
using Chronicle.Services;
using HealthyPlusCore.Models;
using Microsoft.AspNetCore.Mvc;

namespace ClinicMangerServer.Controllers.LogsSection
{
    public class ExternalApiLogController : ApiBaseController
    {
        private readonly IExternalApiLogSearchService service;
        public ExternalApiLogController(IExternalApiLogSearchService service)
        {
            this.service = service;
        }

        [HttpPost]
        public async Task<IActionResult> Search(ExternalApiLogSearchModel model)
        {
            var result = await service.Search(model);
            // Null from the search service answers 400; a non-null result, even one with no rows,
            // answers 200.
            if (result == null) { return BadRequest(); }
            return Ok(result);
        }

        [HttpPost]
        public async Task<IActionResult> SearchOptions(ExternalApiLogSearchModel model)
        {
            var result = await service.SearchOptions(model);
            if (result == null) { return BadRequest(); }
            return Ok(result);
        }

        /// <summary>
        /// The action is virtual so it can be overridden; the integer route id is treated as the
        /// correlation id of the logged calls.
        /// </summary>
        [HttpGet]
        [Route("{id}")]
        public virtual async Task<IActionResult> GetByCorrelationId(int id)
        {
            var result = await service.GetByCorrelationIdAsync(id);
            // When the service finds nothing it returns null, which this action reports as 400
            // instead of 404.
            if (result == null) { return BadRequest(); }
            return Ok(result);
        }
    }
}

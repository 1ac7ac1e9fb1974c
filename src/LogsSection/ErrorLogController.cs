/*
 * Queries error log records in the same three ways as the other log controllers: filtered search,
 * search for option values and lookup by correlation id. Each action maps a null service result to
 * 400 and anything else to 200 with the data.
 */
using Chronicle.Model.Search;
using Chronicle.Services;
using HealthyPlusCore.Models;
using Microsoft.AspNetCore.Mvc;

namespace ClinicMangerServer.Controllers.LogsSection
{
    public class ErrorLogController : ApiBaseController
    {
        private readonly IErrorLogSearchService service;
        public ErrorLogController(IErrorLogSearchService service)
        {
            this.service = service;
        }

        [HttpPost]
        public async Task<IActionResult> Search(ErrorLogSearchModel model)
        {
            var result = await service.Search(model);
            // Null means the search could not produce a result and answers 400; an empty result
            // set is not null and answers 200.
            if (result == null) { return BadRequest(); }
            return Ok(result);
        }

        [HttpPost]
        public async Task<IActionResult> SearchOptions(ErrorLogSearchModel model)
        {
            var result = await service.SearchOptions(model);
            if (result == null) { return BadRequest(); }
            return Ok(result);
        }

        /// <summary>
        /// Virtual, so a subclass can change the lookup; the route id is the correlation id passed
        /// straight to the service.
        /// </summary>
        [HttpGet]
        [Route("{id}")]
        public virtual async Task<IActionResult> GetByCorrelationId(int id)
        {
            var result = await service.GetByCorrelationIdAsync(id);
            // A correlation id with no stored entry answers 400, not 404.
            if (result == null) { return BadRequest(); }
            return Ok(result);
        }
    }
}

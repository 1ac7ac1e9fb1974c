/*
 * Queries audit log records through the audit log search service. It offers a filtered search, a
 * search for option values built from the same model, and a lookup by correlation id. Each action
 * returns 400 when the service yields null and 200 with the data otherwise.
 */
using Chronicle.Model.Search;
using Chronicle.Services;
using HealthyPlusCore.Models;
using Microsoft.AspNetCore.Mvc;

namespace ClinicMangerServer.Controllers.LogsSection
{
    public class AuditLogController : ApiBaseController
    {
        private readonly IAuditLogSearchService service;
        public AuditLogController(IAuditLogSearchService service)
        {
            this.service = service;
        }

        [HttpPost]
        public async Task<IActionResult> Search(AuditLogSearchModel model)
        {
            var result = await service.Search(model);
            // A null search result is treated as a failed query and answers 400; an empty but
            // non-null result still answers 200.
            if (result == null) { return BadRequest(); }
            return Ok(result);
        }

        [HttpPost]
        public async Task<IActionResult> SearchOptions(AuditLogSearchModel model)
        {
            var result = await service.SearchOptions(model);
            if (result == null) { return BadRequest(); }
            return Ok(result);
        }

        /// <summary>
        /// The method is virtual so derived controllers can override it; the integer id from the
        /// route is the correlation id.
        /// </summary>
        [HttpGet]
        [Route("{id}")]
        public virtual async Task<IActionResult> GetByCorrelationId(int id)
        {
            var result = await service.GetByCorrelationIdAsync(id);
            // If no record matches, the service's null answers 400 rather than 404.
            if (result == null) { return BadRequest(); }
            return Ok(result);
        }
    }
}

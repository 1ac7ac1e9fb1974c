/*
 * Searches the three log tables. A shared base narrows a table to a date range, and each subclass
 * adds its own filters and the value lists a search form can offer. The base then pages the
 * result, newest id first. Search and SearchOptions both start from InRange, but only Search
 * applies the subclass filters, so the options cover every row in the date range. A lookup by
 * correlation id ignores dates and returns all rows of one log kind that came from one request.
 */
using Chronicle.Model.Search;
using ClinicMangerService;
using HealthyPlusCore.Models;

namespace Chronicle.Services;

public interface ILogSearchService<TLog, TModel>
{
    Task<SearchResponseViewModel> Search(TModel model);
    Task<object> SearchOptions(TModel model);
    Task<List<TLog>> GetByCorrelationIdAsync(int id);
}

public interface IAuditLogSearchService : ILogSearchService<AuditLog, AuditLogSearchModel> { }

public interface IErrorLogSearchService : ILogSearchService<ErrorLog, ErrorLogSearchModel> { }

public interface IExternalApiLogSearchService : ILogSearchService<ExternalApiLog, ExternalApiLogSearchModel> { }

public abstract class LogSearchService<TLog, TModel>(ClinicDbContext db) : ILogSearchService<TLog, TModel>
    where TLog : Log where TModel : LogSearchModel
{
    protected abstract IQueryable<TLog> Filter(IQueryable<TLog> logs, TModel model);

    protected abstract Task<object> Options(IQueryable<TLog> logs);

    /// <summary>
    /// Both bounds are inclusive and a null bound leaves that side open, so with both null every
    /// row of the table is taken.
    /// </summary>
    IQueryable<TLog> InRange(TModel model) =>
        db.Set<TLog>().Where(x => (model.From == null || x.Time >= model.From) && (model.To == null || x.Time <= model.To));

    public Task<SearchResponseViewModel> Search(TModel model) =>
        SearchResponseViewModel.Page(Filter(InRange(model), model).OrderByDescending(x => x.Id), model);

    public Task<object> SearchOptions(TModel model) => Options(InRange(model));

    /// <summary>
    /// Rows saved with no HttpContext all get id 0, so asking for 0 returns all of them.
    /// </summary>
    public Task<List<TLog>> GetByCorrelationIdAsync(int id) => db.Set<TLog>().Where(x => x.CorrelationId == id).ToListAsync();
}

public class AuditLogSearchService(ClinicDbContext db) : LogSearchService<AuditLog, AuditLogSearchModel>(db), IAuditLogSearchService
{
    protected override IQueryable<AuditLog> Filter(IQueryable<AuditLog> logs, AuditLogSearchModel model) => logs.Where(x =>
        (model.TableName == null || x.TableName == model.TableName) && (model.Action == null || x.Action == model.Action)
        && (model.UserId == null || x.UserId == model.UserId));

    /// <summary>
    /// The three lists come from three queries awaited one after another, since a DbContext runs
    /// one query at a time. Each list can hold null.
    /// </summary>
    protected override async Task<object> Options(IQueryable<AuditLog> logs) => new
    {
        Tables = await logs.Select(x => x.TableName).Distinct().ToListAsync(),
        Actions = await logs.Select(x => x.Action).Distinct().ToListAsync(),
        Users = await logs.Select(x => x.UserId).Distinct().ToListAsync()
    };
}

public class ErrorLogSearchService(ClinicDbContext db) : LogSearchService<ErrorLog, ErrorLogSearchModel>(db), IErrorLogSearchService
{
    /// <summary>
    /// Message is matched by substring and Path exactly, and a null filter value skips that test.
    /// </summary>
    protected override IQueryable<ErrorLog> Filter(IQueryable<ErrorLog> logs, ErrorLogSearchModel model) => logs.Where(x =>
        (model.SearchText == null || x.Message!.Contains(model.SearchText)) && (model.Path == null || x.Path == model.Path));

    protected override async Task<object> Options(IQueryable<ErrorLog> logs) => new { Paths = await logs.Select(x => x.Path).Distinct().ToListAsync() };
}

public class ExternalApiLogSearchService(ClinicDbContext db) : LogSearchService<ExternalApiLog, ExternalApiLogSearchModel>(db), IExternalApiLogSearchService
{
    /// <summary>
    /// Url is matched by substring and the status code exactly.
    /// </summary>
    protected override IQueryable<ExternalApiLog> Filter(IQueryable<ExternalApiLog> logs, ExternalApiLogSearchModel model) => logs.Where(x =>
        (model.SearchText == null || x.Url!.Contains(model.SearchText)) && (model.StatusCode == null || x.StatusCode == model.StatusCode));

    protected override async Task<object> Options(IQueryable<ExternalApiLog> logs) => new
    {
        Urls = await logs.Select(x => x.Url).Distinct().ToListAsync(),
        StatusCodes = await logs.Select(x => x.StatusCode).Distinct().ToListAsync()
    };
}

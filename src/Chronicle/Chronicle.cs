using Chronicle.Model.Search;
using HealthyPlusCore.Models;

namespace Chronicle
{
    /// <summary>
    /// Each request gets the next int correlation id, kept in HttpContext.Items under Key.
    /// </summary>
    public static class Correlation
    {
        public const string Key = "CorrelationId";
        public static int Last;
    }

    /// <summary>
    /// CorrelationId, UserId and Time are filled in by the DbContext when a log row is saved.
    /// </summary>
    public class Log
    {
        public int Id { get; set; }
        public int CorrelationId { get; set; }
        public string? UserId { get; set; }
        public DateTime Time { get; set; }
    }

    public class AuditLog : Log
    {
        public string? TableName { get; set; }
        public string? Action { get; set; }
        public string? KeyValues { get; set; }
        public string? OldValues { get; set; }
        public string? NewValues { get; set; }
    }

    public class ErrorLog : Log
    {
        public string? Path { get; set; }
        public string? Message { get; set; }
        public string? StackTrace { get; set; }
    }

    public class ExternalApiLog : Log
    {
        public string? Url { get; set; }
        public string? Method { get; set; }
        public int StatusCode { get; set; }
        public string? Response { get; set; }
    }
}

namespace Chronicle.Model.Search
{
    public class LogSearchModel : SearchModel
    {
        public DateTime? From { get; set; }
        public DateTime? To { get; set; }
    }

    public class AuditLogSearchModel : LogSearchModel
    {
        public string? TableName { get; set; }
        public string? Action { get; set; }
        public string? UserId { get; set; }
    }

    /// <summary>
    /// SearchText looks in the message.
    /// </summary>
    public class ErrorLogSearchModel : LogSearchModel
    {
        public string? Path { get; set; }
    }

    /// <summary>
    /// SearchText looks in the url.
    /// </summary>
    public class ExternalApiLogSearchModel : LogSearchModel
    {
        public int? StatusCode { get; set; }
    }
}

namespace Chronicle.Services
{
    public interface ILogSearchService<TLog, TModel>
    {
        Task<SearchResponseViewModel> Search(TModel model);
        Task<object> SearchOptions(TModel model);
        Task<List<TLog>> GetByCorrelationIdAsync(int id);
    }

    public interface IAuditLogSearchService : ILogSearchService<AuditLog, AuditLogSearchModel> { }

    public interface IErrorLogSearchService : ILogSearchService<ErrorLog, ErrorLogSearchModel> { }

    public interface IExternalApiLogSearchService : ILogSearchService<ExternalApiLog, ExternalApiLogSearchModel> { }
}

/*
 * Row shapes for a shared log store. Each row carries a correlation id, a user id and a time,
 * which ClinicDbContext stamps when the row is added. Three row kinds add audit, error and
 * outbound-call fields.
 */
namespace Chronicle;

// The id of the request, in HttpContext.Items[Key].
public static class Correlation
{
    /// <summary>
    /// SaveChangesAsync reads an int stored under this key, and anything else found there gives id
    /// 0.
    /// </summary>
    public const string Key = "CorrelationId";
    public static int Last;
}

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
    /// <summary>
    /// Comma-joined primary key values, while OldValues and NewValues hold JSON objects of property
    /// names to values.
    /// </summary>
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

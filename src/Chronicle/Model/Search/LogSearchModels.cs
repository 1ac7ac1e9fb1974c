/*
 * Search inputs for the log services. From and To bound Time inclusively, and each null field
 * turns its filter off.
 */
using HealthyPlusCore.Models;

namespace Chronicle.Model.Search;

public class LogSearchModel : SearchModel
{
    public DateTime? From { get; set; }
    public DateTime? To { get; set; }
}

/// <summary>
/// Each value that is set must match exactly.
/// </summary>
public class AuditLogSearchModel : LogSearchModel
{
    public string? TableName { get; set; }
    public string? Action { get; set; }
    public string? UserId { get; set; }
}

// SearchText looks in the message.
public class ErrorLogSearchModel : LogSearchModel
{
    public string? Path { get; set; }
}

// SearchText looks in the url.
public class ExternalApiLogSearchModel : LogSearchModel
{
    public int? StatusCode { get; set; }
}

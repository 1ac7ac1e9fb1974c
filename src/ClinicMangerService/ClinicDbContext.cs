/*
 * The application's EF Core context, which also writes the logs. Every save stamps new log rows
 * with the request's correlation id, user and time. It also turns each added, modified or deleted
 * non-log entity into an AuditLog row, saved in a second pass. Change and Replace let the services
 * write through that same audited path.
 */
using System.Linq.Expressions;
using System.Security.Claims;
using System.Text.Json;
using Chronicle;
using DraleTecModel.BookingSection;
using DraleTecModel.ClinicSection;
using HealthyPlusModel.ClinicUserSection;
using HealthyPlusModel.MangerSection;
using HealthyPlusModel.TuningSection;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace ClinicMangerService;

public class ClinicDbContext(DbContextOptions<ClinicDbContext> options, IHttpContextAccessor http) : DbContext(options)
{
    /// <summary>
    /// Properties with these names are left out of the JSON written to audit rows.
    /// </summary>
    static readonly string[] Secrets = ["PasswordHash", "Token"];

    public DbSet<Manger> Mangers => Set<Manger>();
    public DbSet<RefreshToken> RefreshTokens => Set<RefreshToken>();
    public DbSet<BookingStatus> BookingStatuses => Set<BookingStatus>();
    public DbSet<ClinicRoom> ClinicRooms => Set<ClinicRoom>();
    public DbSet<ClinicStock> ClinicStocks => Set<ClinicStock>();
    public DbSet<ClinicUser> ClinicUsers => Set<ClinicUser>();
    public DbSet<ClinicRole> ClinicRoles => Set<ClinicRole>();
    public DbSet<ClinicUserModule> ClinicUserModules => Set<ClinicUserModule>();
    public DbSet<ClinicUserConfig> ClinicUserConfigs => Set<ClinicUserConfig>();
    public DbSet<IPInfo> IPInfos => Set<IPInfo>();
    public DbSet<AuditLog> AuditLogs => Set<AuditLog>();
    public DbSet<ErrorLog> ErrorLogs => Set<ErrorLog>();
    public DbSet<ExternalApiLog> ExternalApiLogs => Set<ExternalApiLog>();

    // Stamps new log rows and writes an audit row for every other entity saved.
    public override async Task<int> SaveChangesAsync(bool acceptAllChangesOnSuccess, CancellationToken cancellationToken = default)
    {
        var context = http.HttpContext;
        foreach (var log in ChangeTracker.Entries<Log>().Where(x => x.State == EntityState.Added).Select(x => x.Entity))
        {
            // With no HttpContext, or a non-int value under the key, the id falls back to 0. A
            // UserId that is already set is kept.
            log.CorrelationId = context?.Items[Correlation.Key] as int? ?? 0;
            log.UserId ??= context?.User.FindFirstValue(ClaimTypes.NameIdentifier);
            log.Time = DateTime.Now;
        }
        // Old values are captured before saving, while the entries still hold them, and an added
        // row has none.
        var audits = ChangeTracker.Entries()
            .Where(x => x.Entity is not Log && x.State is EntityState.Added or EntityState.Modified or EntityState.Deleted)
            .Select(x => (entry: x, log: new AuditLog
            {
                TableName = x.Metadata.GetTableName(),
                Action = x.State.ToString(),
                OldValues = x.State == EntityState.Added ? null : Values(x.OriginalValues)
            })).ToList();
        // Key and new values are read only after this save, so database-generated keys of added
        // rows appear. A deleted row is then Detached and gets no new values.
        var count = await base.SaveChangesAsync(acceptAllChangesOnSuccess, cancellationToken);
        if (audits.Count == 0) return count;
        foreach (var (entry, log) in audits)
        {
            log.KeyValues = string.Join(",", entry.Metadata.FindPrimaryKey()!.Properties.Select(p => entry.CurrentValues[p]));
            log.NewValues = entry.State == EntityState.Detached ? null : Values(entry.CurrentValues);
        }
        AuditLogs.AddRange(audits.Select(x => x.log));
        // This nested save re-enters the override. The audit rows are Log entries, so they are
        // only stamped. When acceptAllChangesOnSuccess is true, the entries saved above are no
        // longer pending, so no audit of the audits follows. The first save's count is what gets
        // returned.
        await SaveChangesAsync(acceptAllChangesOnSuccess, cancellationToken);
        return count;
    }

    static string Values(PropertyValues values) =>
        JsonSerializer.Serialize(values.Properties.Where(p => !Secrets.Contains(p.Name)).ToDictionary(p => p.Name, p => values[p]));

    // False when there is no row with that key.
    public async Task<bool> Change<T>(object? id, Action<T> change) where T : class
    {
        var row = await Set<T>().FindAsync(id);
        if (row == null) return false;
        change(row);
        await SaveChangesAsync();
        return true;
    }

    /// <summary>
    /// Deletes every row matching owner and adds the new rows in one save. The result counts both,
    /// so 2 old and 3 new rows give 5.
    /// </summary>
    public Task<int> Replace<T>(Expression<Func<T, bool>> owner, IEnumerable<T> rows) where T : class
    {
        Set<T>().RemoveRange(Set<T>().Where(owner));
        Set<T>().AddRange(rows);
        return SaveChangesAsync();
    }
}

/*
 * Builds the web server: controllers, an HTTP client, a SQLite ClinicDbContext and JWT bearer
 * sign-in, with each class registered for its matching interface. Before serving, it makes sure
 * the database exists, moves the correlation counter past every id already logged, and adds a
 * first manager from configuration. Each request gets the next correlation id, and an uncaught
 * exception becomes an error-log row and a 500.
 */
using Chronicle;
using ClinicMangerService;
using ClinicMangerService.MangerSection;
using Microsoft.AspNetCore.Authentication.JwtBearer;

var builder = WebApplication.CreateBuilder(args);
var config = builder.Configuration;

builder.Services.AddControllers();
builder.Services.AddHttpContextAccessor();
builder.Services.AddHttpClient();
builder.Services.AddDbContext<ClinicDbContext>(o => o.UseSqlite(config.GetConnectionString("Default")));
// Tokens are checked against the key AuthenticateService.SigningKey gives; issuer and audience are
// not checked.
builder.Services.AddAuthentication(JwtBearerDefaults.AuthenticationScheme).AddJwtBearer(o => o.TokenValidationParameters = new()
{
    ValidateIssuer = false,
    ValidateAudience = false,
    IssuerSigningKey = AuthenticateService.SigningKey(config)
});

// Each service class for its interface IName.
foreach (var type in typeof(Program).Assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract))
    foreach (var service in type.GetInterfaces().Where(i => i.Name == "I" + type.Name && i.Namespace == type.Namespace))
        builder.Services.AddScoped(service, type);

var app = builder.Build();

using (var scope = app.Services.CreateScope())
{
    var db = scope.ServiceProvider.GetRequiredService<ClinicDbContext>();
    db.Database.EnsureCreated();
    // Correlation ids go on from the highest that any log holds.
    Correlation.Last = new[] { Correlation.Last, db.AuditLogs.Max(x => (int?)x.CorrelationId) ?? 0,
        db.ErrorLogs.Max(x => (int?)x.CorrelationId) ?? 0, db.ExternalApiLogs.Max(x => (int?)x.CorrelationId) ?? 0 }.Max();
    // Runs only on an empty manager table, so restarts don't add the first manager again.
    if (!db.Mangers.Any())
        await scope.ServiceProvider.GetRequiredService<IMangerManagementService>()
            .Insert(new() { UserName = config["FirstManger:UserName"]!, Password = config["FirstManger:Password"] }, "");
}

// An exception that escapes is written to the error log and answered with 500.
app.Use(async (context, next) =>
{
    context.Items[Correlation.Key] = Interlocked.Increment(ref Correlation.Last);
    try
    {
        await next();
    }
    catch (Exception e)
    {
        var db = context.RequestServices.GetRequiredService<ClinicDbContext>();
        // Clears tracked entities so changes left pending by the failed request are not saved
        // together with the error row.
        db.ChangeTracker.Clear();
        db.ErrorLogs.Add(new() { Path = context.Request.Path, Message = e.Message, StackTrace = e.StackTrace });
        await db.SaveChangesAsync();
        context.Response.StatusCode = StatusCodes.Status500InternalServerError;
    }
});
app.MapControllers();
app.Run();

public partial class Program { }

using Chronicle;
using ClinicMangerService;
using ClinicMangerService.MangerSection;
using ClinicMangerViewModel.MangerSection;
using HealthyPlusModel.MangerSection;
using Mapster;
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.EntityFrameworkCore;

var builder = WebApplication.CreateBuilder(args);
var config = builder.Configuration;

builder.Services.AddControllers();
builder.Services.AddHttpContextAccessor();
builder.Services.AddHttpClient();
builder.Services.AddDbContext<ClinicDbContext>(o => o.UseSqlite(config.GetConnectionString("Default")));
builder.Services.AddAuthentication(JwtBearerDefaults.AuthenticationScheme).AddJwtBearer(o => o.TokenValidationParameters = new()
{
    ValidateIssuer = false,
    ValidateAudience = false,
    IssuerSigningKey = AuthenticateService.SigningKey(config)
});

// Every service class is registered for its interface of the same name (IName for Name).
foreach (var type in typeof(Program).Assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract))
    foreach (var service in type.GetInterfaces().Where(i => i.Name == "I" + type.Name && i.Namespace == type.Namespace))
        builder.Services.AddScoped(service, type);

// An edit leaves the photo alone; UpdatePhoto changes it.
TypeAdapterConfig<MangerManagementViewModel, Manger>.NewConfig().Ignore(x => x.Photo);

var app = builder.Build();

using (var scope = app.Services.CreateScope())
{
    var db = scope.ServiceProvider.GetRequiredService<ClinicDbContext>();
    db.Database.EnsureCreated();
    if (!db.Mangers.Any())
        await scope.ServiceProvider.GetRequiredService<IMangerManagementService>()
            .Insert(new() { UserName = config["FirstManger:UserName"]!, Password = config["FirstManger:Password"] }, "");
}

app.MapControllers();
app.Run();

public partial class Program { }

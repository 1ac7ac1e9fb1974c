using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;

namespace ClinicMangerServer.Tests;

/// <summary>
/// The program on a temporary SQLite file, signed in as the first manager of appsettings.json.
/// </summary>
public class ApiFactory : WebApplicationFactory<Program>
{
    readonly string database = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");

    protected override void ConfigureWebHost(IWebHostBuilder builder) =>
        builder.UseSetting("ConnectionStrings:Default", $"Data Source={database}");

    public async Task<HttpClient> SignIn(string userName = "admin", string password = "Admin@123")
    {
        var client = CreateClient();
        var token = await Read(await client.PostAsJsonAsync("/Token", new { userName, password }));
        client.DefaultRequestHeaders.Authorization = new("Bearer", token.GetProperty("token").GetString());
        return client;
    }

    public static async Task<JsonElement> Read(HttpResponseMessage response)
    {
        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        var text = await response.Content.ReadAsStringAsync();
        return text == "" ? default : JsonDocument.Parse(text).RootElement;
    }
}

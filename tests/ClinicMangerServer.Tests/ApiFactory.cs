/*
 * Test host for the API: each factory runs the real Program against its own fresh SQLite file in
 * the temp folder, so tests sharing one factory share one database. SignIn gets a token from
 * /Token and returns an Api whose client sends it as a Bearer header; Api sends a request, asserts
 * the status code and returns the body.
 */
using System.Net.Http.Json;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace ClinicMangerServer.Tests;

public class ApiFactory : WebApplicationFactory<Program>
{
    readonly string database = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");

    protected override void ConfigureWebHost(IWebHostBuilder builder) =>
        builder.UseSetting("ConnectionStrings:Default", $"Data Source={database}");

    /// <summary>
    /// Live configuration of the running host; tests change values in it mid-test.
    /// </summary>
    public IConfiguration Settings => Services.GetRequiredService<IConfiguration>();

    public async Task<Api> SignIn(string userName = "admin", string password = "Admin@123")
    {
        var client = CreateClient();
        var token = await new Api(client).Ok(Post, "/Token", new { userName, password });
        client.DefaultRequestHeaders.Authorization = new("Bearer", token.GetProperty("token").GetString());
        return new(client);
    }
}

// A path without a leading slash is an action under /api/.
public class Api(HttpClient client)
{
    public async Task<string> Answer(HttpStatusCode status, HttpMethod method, string path, object? body = null)
    {
        var response = await client.SendAsync(new(method, path.StartsWith('/') ? path : "/api/" + path) { Content = body == null ? null : JsonContent.Create(body) });
        Assert.Equal(status, response.StatusCode);
        return await response.Content.ReadAsStringAsync();
    }

    public async Task<JsonElement> Ok(HttpMethod method, string path, object? body = null) =>
        await Answer(HttpStatusCode.OK, method, path, body) is { Length: > 0 } text ? JsonDocument.Parse(text).RootElement : default;

    public Task<string> Refused(HttpMethod method, string path, object? body = null) => Answer(HttpStatusCode.BadRequest, method, path, body);
}

using System.Net;
using System.Net.Http.Json;
using ClinicMangerService;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using static ClinicMangerServer.Tests.ApiFactory;

namespace ClinicMangerServer.Tests;

public class TokenTests(ApiFactory factory) : IClassFixture<ApiFactory>
{
    readonly HttpClient client = factory.CreateClient();

    async Task<string> RefreshToken() =>
        (await Read(await client.PostAsJsonAsync("/Token", new { userName = "admin", password = "Admin@123" }))).GetProperty("refreshToken").GetString()!;

    [Fact]
    public async Task TokenOpensTheAuthorizedActions()
    {
        Assert.Equal(HttpStatusCode.Unauthorized, (await client.GetAsync("/api/Manger/GetById/x")).StatusCode);
        var signedIn = await factory.SignIn();
        Assert.NotEqual(HttpStatusCode.Unauthorized, (await signedIn.GetAsync("/api/Manger/GetById/x")).StatusCode);
    }

    [Theory]
    [InlineData("admin", "wrong")]
    [InlineData("nobody", "Admin@123")]
    [InlineData("admin", "")]
    public async Task TokenRefusesAWrongPair(string userName, string password) =>
        Assert.Equal(HttpStatusCode.BadRequest, (await client.PostAsJsonAsync("/Token", new { userName, password })).StatusCode);

    [Fact]
    public async Task RefreshGivesANewTokenUntilLogoutOrExpiry()
    {
        var token = await RefreshToken();
        var refreshed = await Read(await client.PostAsJsonAsync("/Token/Refresh", new { refreshToken = token }));
        Assert.NotEmpty(refreshed.GetProperty("token").GetString()!);
        Assert.Equal(HttpStatusCode.BadRequest, (await client.PostAsJsonAsync("/Token/Refresh", new { refreshToken = "" })).StatusCode);

        await Read(await client.PostAsJsonAsync("/Token/Logout", new { refreshToken = token }));
        await Read(await client.PostAsJsonAsync("/Token/Logout", new { refreshToken = token }));
        var afterLogout = await client.PostAsJsonAsync("/Token/Refresh", new { refreshToken = token });
        Assert.Equal("Login.AutoLogout", await afterLogout.Content.ReadAsStringAsync());

        var expired = await RefreshToken();
        using (var scope = factory.Services.CreateScope())
            await scope.ServiceProvider.GetRequiredService<ClinicDbContext>().RefreshTokens.Where(x => x.Token == expired)
                .ExecuteUpdateAsync(x => x.SetProperty(t => t.ExpiresUtc, DateTime.UtcNow.AddMinutes(-1)));
        var afterExpiry = await client.PostAsJsonAsync("/Token/Refresh", new { refreshToken = expired });
        Assert.Equal(HttpStatusCode.BadRequest, afterExpiry.StatusCode);
        Assert.Equal("Login.AutoLogout", await afterExpiry.Content.ReadAsStringAsync());
    }
}

/*
 * Checks sign-in through an anonymous client with no Bearer header: actions answer 401 without a
 * token, wrong name or password pairs answer 400, and a refresh token works until logout or
 * expiry.
 */
namespace ClinicMangerServer.Tests;

public class TokenTests(ApiFactory factory) : IClassFixture<ApiFactory>
{
    readonly Api anonymous = new(factory.CreateClient());

    async Task<string?> RefreshToken() =>
        (await anonymous.Ok(Post, "/Token", new { userName = "admin", password = "Admin@123" })).GetProperty("refreshToken").GetString();

    [Fact]
    public Task ActionsNeedAToken() => anonymous.Answer(HttpStatusCode.Unauthorized, Get, "BookingStatus/GetAll");

    [Theory]
    [InlineData("admin", "wrong")]
    [InlineData("nobody", "Admin@123")]
    [InlineData("admin", "")]
    public Task TokenRefusesAWrongPair(string userName, string password) => anonymous.Refused(Post, "/Token", new { userName, password });

    [Fact]
    public async Task RefreshGivesANewTokenUntilLogoutOrExpiry()
    {
        var refreshToken = await RefreshToken();
        Assert.NotEmpty((await anonymous.Ok(Post, "/Token/Refresh", new { refreshToken })).GetProperty("token").GetString()!);
        await anonymous.Refused(Post, "/Token/Refresh", new { refreshToken = "" });
        for (var i = 0; i < 2; i++)
            await anonymous.Ok(Post, "/Token/Logout", new { refreshToken });
        Assert.Equal("Login.AutoLogout", await anonymous.Refused(Post, "/Token/Refresh", new { refreshToken }));

        // A negative RefreshDays issues a refresh token that has already expired; the value is set
        // back to 7 at once so later sign-ins are unaffected.
        factory.Settings["Jwt:RefreshDays"] = "-1";
        refreshToken = await RefreshToken();
        factory.Settings["Jwt:RefreshDays"] = "7";
        Assert.Equal("Login.AutoLogout", await anonymous.Refused(Post, "/Token/Refresh", new { refreshToken }));
    }
}

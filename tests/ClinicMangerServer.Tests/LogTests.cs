/*
 * Checks the IP lookup against a local stub and the logs it feeds. The first test shows a repeated
 * lookup calls the outside service once, an address the stub doesn't know is refused and logged
 * with 404, and once the stub stops the 500 lands in the error log under its correlation id. The
 * second shows an insert audited with its table, action, manager and key.
 */
namespace ClinicMangerServer.Tests;

public class LogTests(ApiFactory factory) : IClassFixture<ApiFactory>
{
    [Fact]
    public async Task LookupsAreStoredAndOutsideCallsAndErrorsLogged()
    {
        // Port 0 lets the system pick a free port; the real address is read back from Urls after
        // start.
        var stub = IPInfoStub.StubProgram.Create(["--urls", "http://127.0.0.1:0"]);
        await stub.StartAsync();
        factory.Settings["IPInfo:Url"] = stub.Urls.First();
        var api = await factory.SignIn();
        for (var i = 0; i < 2; i++)
            Assert.Equal("Egypt", (await api.Ok(Get, "IPInfo/Get/192.0.2.7")).GetProperty("country").GetString());
        await api.Refused(Get, "IPInfo/Get/10.0.0.1");
        var calls = await api.Ok(Post, "ExternalApiLog/Search", new { searchText = "192.0.2.7" });
        // Only one call is logged for two lookups of the same address, so the second is answered
        // from the stored row.
        Assert.Equal(200, Assert.Single(calls.GetProperty("data").EnumerateArray()).GetProperty("statusCode").GetInt32());
        Assert.Equal("[200,404]", (await api.Ok(Post, "ExternalApiLog/SearchOptions", new { })).GetProperty("statusCodes").ToString());

        await stub.StopAsync();
        // With the stub stopped the outside call fails, and the middleware answers 500.
        await api.Answer(HttpStatusCode.InternalServerError, Get, "IPInfo/Get/198.51.100.3");
        var error = (await api.Ok(Post, "ErrorLog/Search", new { path = "/api/IPInfo/Get/198.51.100.3" })).GetProperty("data")[0];
        var rows = await api.Ok(Get, $"ErrorLog/GetByCorrelationId/{error.GetProperty("correlationId")}");
        Assert.Equal(error.ToString(), Assert.Single(rows.EnumerateArray()).ToString());
    }

    [Fact]
    public async Task SavedRowsAreAuditedWithTheirRequest()
    {
        var api = await factory.SignIn();
        var id = (await api.Ok(Post, "BookingStatus/Insert", new { name = "Audited" })).GetProperty("id").ToString();
        var admin = (await api.Ok(Post, "Manger/Search", new { searchText = "admin" })).GetProperty("data")[0].GetProperty("id").GetString();
        var audit = (await api.Ok(Post, "AuditLog/Search", new { tableName = "BookingStatuses", action = "Added", userId = admin })).GetProperty("data")[0];
        Assert.Equal(id, audit.GetProperty("keyValues").GetString());
        var rows = await api.Ok(Get, $"AuditLog/GetByCorrelationId/{audit.GetProperty("correlationId")}");
        Assert.Equal(audit.ToString(), Assert.Single(rows.EnumerateArray()).ToString());
        Assert.Contains("\"BookingStatuses\"", (await api.Ok(Post, "AuditLog/SearchOptions", new { })).GetProperty("tables").ToString());
    }
}

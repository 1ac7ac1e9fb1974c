using System.Net;
using System.Net.Http.Json;
using static ClinicMangerServer.Tests.ApiFactory;

namespace ClinicMangerServer.Tests;

public class MangerTests(ApiFactory factory) : IClassFixture<ApiFactory>
{
    async Task<(HttpClient admin, string id, string userName)> NewManger()
    {
        var admin = await factory.SignIn();
        var userName = Guid.NewGuid().ToString("N");
        var manger = await Read(await admin.PostAsJsonAsync("/api/Manger/Insert", new { userName, password = "pw1", name = "Sara", email = "s@x.eg", phone = "0100" }));
        Assert.False(manger.TryGetProperty("password", out _));
        return (admin, manger.GetProperty("id").GetString()!, userName);
    }

    [Fact]
    public async Task InsertedMangerIsFoundAndSignsIn()
    {
        var (admin, id, userName) = await NewManger();
        Assert.Equal(HttpStatusCode.BadRequest, (await admin.PostAsJsonAsync("/api/Manger/Insert", new { userName, password = "x" })).StatusCode);
        var found = await Read(await admin.PostAsJsonAsync("/api/Manger/Search", new { pageNumber = 1, pageSize = 5, searchText = userName }));
        Assert.Equal(1, found.GetProperty("totalCount").GetInt32());
        Assert.Equal("Sara", (await Read(await admin.GetAsync($"/api/Manger/GetById/{id}"))).GetProperty("name").GetString());
        Assert.Equal(HttpStatusCode.BadRequest, (await admin.GetAsync("/api/Manger/GetById/unknown")).StatusCode);
        await factory.SignIn(userName, "pw1");
    }

    [Fact]
    public async Task EditKeepsThePasswordAndDeleteEndsTheAccount()
    {
        var (admin, id, userName) = await NewManger();
        var edited = await Read(await admin.PutAsJsonAsync("/api/Manger/Edit", new { id, userName, name = "Sara B" }));
        Assert.Equal("Sara B", edited.GetProperty("name").GetString());
        await factory.SignIn(userName, "pw1");
        Assert.Equal(HttpStatusCode.BadRequest, (await admin.PutAsJsonAsync("/api/Manger/Edit", new { id = "unknown", userName })).StatusCode);

        Assert.True((await Read(await admin.DeleteAsync($"/api/Manger/Delete/{id}"))).GetBoolean());
        Assert.Equal(HttpStatusCode.BadRequest, (await admin.DeleteAsync($"/api/Manger/Delete/{id}")).StatusCode);
        Assert.Equal(HttpStatusCode.BadRequest, (await admin.PostAsJsonAsync("/Token", new { userName, password = "pw1" })).StatusCode);
    }

    [Fact]
    public async Task MangerChangesOwnPasswordAndPhoto()
    {
        var (admin, id, userName) = await NewManger();
        var self = await factory.SignIn(userName, "pw1");
        Assert.Equal(HttpStatusCode.BadRequest, (await self.PostAsJsonAsync("/api/Manger/ChangePassword", new { oldPassword = "bad", newPassword = "pw2" })).StatusCode);
        await Read(await self.PostAsJsonAsync("/api/Manger/ChangePassword", new { oldPassword = "pw1", newPassword = "pw2" }));
        Assert.Equal(HttpStatusCode.BadRequest, (await admin.PostAsJsonAsync("/Token", new { userName, password = "pw1" })).StatusCode);
        await factory.SignIn(userName, "pw2");

        Assert.Equal("Image updated successfully.", (await Read(await self.PostAsJsonAsync("/api/Manger/UpdatePhoto", new { photo = "aGVsbG8=" }))).GetString());
        var refused = await self.PostAsJsonAsync("/api/Manger/UpdatePhoto", new { photo = "not base64!" });
        Assert.Equal("\"Failed to update image.\"", await refused.Content.ReadAsStringAsync());
        Assert.Equal("aGVsbG8=", (await Read(await admin.GetAsync($"/api/Manger/GetById/{id}"))).GetProperty("photo").GetString());
    }
}

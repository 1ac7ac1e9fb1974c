/*
 * Walks one new manager through its life: insert, refused duplicate name, search without a
 * password field, edit, refused unknown id, then signing in as that manager to change its password
 * and photo, and finally deletion, after which it can no longer sign in.
 */
namespace ClinicMangerServer.Tests;

public class MangerTests(ApiFactory factory) : IClassFixture<ApiFactory>
{
    [Fact]
    public async Task MangersAreKeptAndChangeTheirOwnPasswordAndPhoto()
    {
        var admin = await factory.SignIn();
        var userName = Guid.NewGuid().ToString("N");
        var id = (await admin.Ok(Post, "Manger/Insert", new { userName, password = "pw1", name = "Sara" })).GetProperty("id").GetString();
        await admin.Refused(Post, "Manger/Insert", new { userName, password = "x" });
        var found = await admin.Ok(Post, "Manger/Search", new { searchText = userName });
        Assert.Equal(1, found.GetProperty("totalCount").GetInt32());
        Assert.False(found.GetProperty("data")[0].TryGetProperty("password", out _));
        await admin.Ok(Put, "Manger/Edit", new { id, userName, name = "Sara B" });
        Assert.Equal("Sara B", (await admin.Ok(Get, $"Manger/GetById/{id}")).GetProperty("name").GetString());
        await admin.Refused(Get, "Manger/GetById/x");
        await admin.Refused(Put, "Manger/Edit", new { id = "x", userName = "x" });

        var self = await factory.SignIn(userName, "pw1");
        await self.Refused(Post, "Manger/ChangePassword", new { oldPassword = "bad", newPassword = "pw2" });
        await self.Ok(Post, "Manger/ChangePassword", new { oldPassword = "pw1", newPassword = "pw2" });
        await self.Refused(Post, "/Token", new { userName, password = "pw1" });
        Assert.Equal("Image updated successfully.", (await self.Ok(Post, "Manger/UpdatePhoto", new { photo = "aGVsbG8=" })).GetString());
        // A photo that isn't base64 is refused with the message as a JSON string.
        Assert.Equal("\"Failed to update image.\"", await self.Refused(Post, "Manger/UpdatePhoto", new { photo = "not base64!" }));
        // The photo is stored and returned as the base64 text sent.
        Assert.Equal("aGVsbG8=", (await admin.Ok(Get, $"Manger/GetById/{id}")).GetProperty("photo").GetString());

        // SignIn asserts a 200, so this proves the new password works.
        await factory.SignIn(userName, "pw2");
        Assert.True((await admin.Ok(Delete, $"Manger/Delete/{id}")).GetBoolean());
        // A second delete of the same id is refused.
        await admin.Refused(Delete, $"Manger/Delete/{id}");
        await admin.Refused(Post, "/Token", new { userName, password = "pw2" });
    }
}

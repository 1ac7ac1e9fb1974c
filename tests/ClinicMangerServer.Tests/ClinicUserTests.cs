/*
 * Checks clinic users and the role tools on the shared test database. User names are random
 * 32-digit hex GUIDs so repeated runs do not clash. The first test covers duplicate names, the two
 * doctor lists, search, edit and password change; the second shows role modules, role permissions
 * and user configs each replacing what was saved before.
 */
namespace ClinicMangerServer.Tests;

public class ClinicUserTests(ApiFactory factory) : IClassFixture<ApiFactory>
{
    static async Task<string?> NewUser(Api api, int clinicId, bool isDoctor = false) =>
        (await api.Ok(Post, "ClinicUser/Insert", new { clinicId, userName = Guid.NewGuid().ToString("N"), password = "p", isDoctor })).GetProperty("id").GetString();

    [Fact]
    public async Task UsersAreKeptAndOnlyActiveDoctorsListed()
    {
        var api = await factory.SignIn();
        var clinicId = Random.Shared.Next();
        // Three doctors: one stays active, one is set inactive and one deactivated, so each doctor
        // list should hold only the first.
        string? doctor = await NewUser(api, clinicId, true), inactive = await NewUser(api, clinicId, true), deleted = await NewUser(api, clinicId, true);
        await NewUser(api, clinicId);
        var userName = (await api.Ok(Get, $"ClinicUser/GetById/{doctor}")).GetProperty("userName").GetString();
        // Reusing an existing user name is refused.
        await api.Refused(Post, "ClinicUser/Insert", new { clinicId, userName, password = "p" });
        Assert.True((await api.Ok(Get, $"ClinicUser/SetActiveStatus/{inactive}/false")).GetBoolean());
        Assert.True((await api.Ok(Get, $"ClinicUser/DeactiveClinicUser/{deleted}")).GetBoolean());
        foreach (var route in new[] { "GetDoctorsByClinic/", "GetDoctorsByClinicLegacy/Doctors/" })
            Assert.Equal(doctor, Assert.Single((await api.Ok(Get, $"ClinicUser/{route}{clinicId}")).EnumerateArray()).GetProperty("id").GetString());

        Assert.Equal(1, (await api.Ok(Post, "ClinicUser/Search", new { clinicId, searchText = userName })).GetProperty("totalCount").GetInt32());
        Assert.True((await api.Ok(Put, "ClinicUser/Edit", new { id = doctor, clinicId, userName })).GetProperty("isActive").GetBoolean());
        // UpdatePassword answers 200 either way: true for a known id, false for an unknown one.
        Assert.True((await api.Ok(Post, "ClinicUser/UpdatePassword", new { id = doctor, password = "q" })).GetBoolean());
        Assert.False((await api.Ok(Post, "ClinicUser/UpdatePassword", new { id = "x", password = "q" })).GetBoolean());
    }

    [Fact]
    public async Task RoleModulesAndPermissionsReplaceTheUsers()
    {
        var api = await factory.SignIn();
        var clinicId = Random.Shared.Next();
        var role = (await api.Ok(Post, "ClinicRole/Insert", new { clinicId, name = "Desk" })).GetProperty("id").GetInt32();
        Assert.Single((await api.Ok(Get, $"ClinicRole/GetByClinicId/{clinicId}")).EnumerateArray());
        // A clinic id of 0 is refused.
        await api.Refused(Post, "ClinicRoleModule/Save", new { clinicId = 0, clinicRoleId = role, moduleIds = new[] { 1 } });
        foreach (var moduleIds in new[] { new[] { 1, 2 }, [3, 4] })
            await api.Ok(Post, "ClinicRoleModule/Save", new { clinicId, clinicRoleId = role, moduleIds });
        await api.Ok(Post, "ClinicRolePermission/Save", new { clinicRoleId = role, permissionIds = new[] { 7 } });

        var user = await NewUser(api, clinicId);
        await api.Ok(Post, "ClinicUserModule/Save", new { clinicId, clinicUserId = user, moduleIds = new[] { 9 } });
        // Applying the role overwrites the user's own module 9 with the role's modules and gives
        // the user the role's permissions.
        await api.Ok(Post, "ClinicUserApplyRole/Apply", new { clinicRoleId = role, clinicUserIds = new[] { user } });
        Assert.Equal("[3,4]", (await api.Ok(Get, $"ClinicUserModule/GetById/{clinicId}/{user}")).GetProperty("moduleIds").ToString());
        Assert.Equal("[7]", (await api.Ok(Get, $"ClinicUserPermission/GetById/{user}")).ToString());
        await api.Refused(Post, "ClinicUserApplyRole/Apply", new { clinicRoleId = 0, clinicUserIds = new[] { user } });

        foreach (var value in new[] { "dark", "light" })
            await api.Ok(Post, $"ClinicUserConfig/Save/{user}", new[] { new { key = value, value } });
        Assert.Equal("[{\"key\":\"light\",\"value\":\"light\"}]", (await api.Ok(Get, $"ClinicUserConfig/GetById/{user}")).ToString());
        // Saving config for an unknown user id is refused.
        await api.Refused(Post, "ClinicUserConfig/Save/x", new[] { new { key = "a", value = "b" } });
    }
}

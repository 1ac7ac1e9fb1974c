/*
 * Checks booking status CRUD, and that clinic rooms and stores get codes numbered 1, 2, 3 per
 * clinic, are soft-deactivated rather than removed, and are active again after an edit. Random
 * clinic and branch ids keep each test's rows apart in the database the class shares.
 */
namespace ClinicMangerServer.Tests;

public class ClinicTests(ApiFactory factory) : IClassFixture<ApiFactory>
{
    static IEnumerable<int> Codes(JsonElement rows) => rows.EnumerateArray().Select(x => x.GetProperty("code").GetInt32());

    [Fact]
    public async Task BookingStatusesAreKeptThroughTheBaseActions()
    {
        var api = await factory.SignIn();
        var id = (await api.Ok(Post, "BookingStatus/Insert", new { name = "Booked" })).GetProperty("id").GetInt32();
        await api.Ok(Put, "BookingStatus/Edit", new { id, name = "Confirmed" });
        Assert.Equal("Confirmed", (await api.Ok(Get, $"BookingStatus/GetById/{id}")).GetProperty("name").GetString());
        Assert.Contains((await api.Ok(Get, "BookingStatus/GetAll")).EnumerateArray(), x => x.GetProperty("id").GetInt32() == id);
        await api.Ok(Delete, $"BookingStatus/Delete/{id}");
        // After Delete the row is gone: GetById and a second Delete both answer 400.
        await api.Refused(Get, $"BookingStatus/GetById/{id}");
        await api.Refused(Delete, $"BookingStatus/Delete/{id}");
    }

    [Fact]
    public async Task RoomsAreNumberedPerClinicAndDeactivatedUntilEdited()
    {
        var api = await factory.SignIn();
        int clinicId = Random.Shared.Next(), branchId = Random.Shared.Next();
        async Task<int> Insert(int clinicId, int branchId) =>
            (await api.Ok(Post, "ClinicRoom/Insert", new { clinicId, branchId, name = "R", code = 50 })).GetProperty("id").GetInt32();
        Task<JsonElement> ByBranch() => api.Ok(Post, "ClinicRoom/GetAllRoomByBranchSimple", new[] { branchId, branchId + 1 });
        await Insert(clinicId, branchId);
        var second = await Insert(clinicId, branchId + 1);
        Assert.True((await api.Ok(Delete, $"ClinicRoom/Deactivate/{second}")).GetBoolean());
        // Id 0 matches no room, so Deactivate answers 200 with false instead of 400.
        Assert.False((await api.Ok(Delete, "ClinicRoom/Deactivate/0")).GetBoolean());
        await Insert(clinicId, branchId);
        await Insert(clinicId + 1, branchId + 2);
        var rooms = await api.Ok(Get, $"ClinicRoom/GetByClinicId/{clinicId}");
        // Codes run 1, 2, 3 in insert order across branches, and the deactivated second room is
        // still listed with isDeleted true.
        Assert.Equal([1, 2, 3], Codes(rooms));
        Assert.True(rooms[1].GetProperty("isDeleted").GetBoolean());
        Assert.Equal([1], Codes(await api.Ok(Get, $"ClinicRoom/GetByClinicId/{clinicId + 1}")));

        // Of the three rooms in branchId and branchId + 1, the second is deactivated, so two are
        // listed; the fourth room is in branchId + 2.
        Assert.Equal(2, (await ByBranch()).GetArrayLength());
        await api.Ok(Put, "ClinicRoom/Edit", new { id = second, clinicId, branchId, code = 2, name = "R2" });
        // Editing the deactivated room reactivates it and moves it into branchId, raising the
        // count to three.
        Assert.Equal(3, (await ByBranch()).GetArrayLength());
        await api.Refused(Put, "ClinicRoom/Edit", new { id = 0, clinicId });
    }

    [Fact]
    public async Task StoresAreNumberedPerClinicAndListedActiveOnly()
    {
        var api = await factory.SignIn();
        var clinicId = Random.Shared.Next();
        var first = (await api.Ok(Post, "ClinicStock/Insert", new { clinicId, name = "S", code = 9 })).GetProperty("id").GetInt32();
        await api.Ok(Post, "ClinicStock/Insert", new { clinicId, name = "S" });
        await api.Ok(Delete, $"ClinicStock/Deactivate/{first}");
        // GetByClinicId lists deactivated stores too; GetAllSimple lists only active ones until
        // the edit reactivates the first.
        Assert.Equal([1, 2], Codes(await api.Ok(Get, $"ClinicStock/GetByClinicId/{clinicId}")));
        Assert.Equal([2], Codes(await api.Ok(Get, $"ClinicStock/GetAllSimple/{clinicId}")));
        await api.Ok(Put, "ClinicStock/Edit", new { id = first, clinicId, code = 1, name = "S1" });
        Assert.Equal([1, 2], Codes(await api.Ok(Get, $"ClinicStock/GetAllSimple/{clinicId}")));
    }
}

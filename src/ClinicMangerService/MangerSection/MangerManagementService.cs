/*
 * Administration of manager accounts: paged search, lookup, creation with a hashed password,
 * edits, hard deletes, and the signed-in manager's own password and photo changes. Writes go
 * through ClinicDbContext, so they are audited with PasswordHash left out. Inserts and edits stamp
 * the acting manager's id.
 */
using ClinicMangerViewModel.MangerSection;
using HealthyPlusCore.Models;
using HealthyPlusCore.Models.Security;
using HealthyPlusModel.MangerSection;
using Microsoft.AspNetCore.Identity;

namespace ClinicMangerService.MangerSection;

public interface IMangerManagementService
{
    Task<SearchResponseViewModel> Search(MangerSearchModel model, string mangerId);
    Task<MangerManagementViewModel?> GetById(string id, string mangerId);
    Task<MangerManagementViewModel?> Insert(MangerManagementViewModel model, string mangerId);
    Task<MangerManagementViewModel?> Edit(MangerManagementViewModel model, string mangerId);
    Task<bool> Delete(string id, string mangerId);
    Task<bool> ChangePassword(ChangeMangerLoginCreditional model, string mangerId);
    Task<bool> UpdatePhoto(UpdateUserPhotoModel model, string mangerId);
}

public class MangerManagementService(ClinicDbContext db) : IMangerManagementService
{
    static readonly PasswordHasher<Manger> hasher = new();

    /// <summary>
    /// SearchText matches part of UserName or Name, and the newest accounts come first.
    /// </summary>
    public Task<SearchResponseViewModel> Search(MangerSearchModel model, string mangerId) => SearchResponseViewModel.Page(db.Mangers
        .Where(x => model.SearchText == null || x.UserName.Contains(model.SearchText) || x.Name!.Contains(model.SearchText))
        .OrderByDescending(x => x.CreatedDate).ProjectToType<MangerManagementViewModel>(), model);

    public async Task<MangerManagementViewModel?> GetById(string id, string mangerId) =>
        (await db.Mangers.FindAsync(id))?.Adapt<MangerManagementViewModel>();

    public async Task<MangerManagementViewModel?> Insert(MangerManagementViewModel model, string mangerId)
    {
        // A missing password or a UserName already taken gives null, with nothing saved.
        if (model.Password == null || await db.Mangers.AnyAsync(x => x.UserName == model.UserName)) return null;
        var manger = model.Adapt<Manger>();
        manger.Id = Guid.NewGuid().ToString();
        manger.MangerId = mangerId;
        manger.CreatedDate = DateTime.Now;
        manger.PasswordHash = hasher.HashPassword(manger, model.Password);
        db.Mangers.Add(manger);
        await db.SaveChangesAsync();
        return manger.Adapt<MangerManagementViewModel>();
    }

    public async Task<MangerManagementViewModel?> Edit(MangerManagementViewModel model, string mangerId) =>
        await db.Change<Manger>(model.Id, x => { model.Photo = x.Photo; model.Adapt(x); x.MangerId = mangerId; }) ? await GetById(model.Id!, mangerId) : null;

    /// <summary>
    /// Removes the row outright, unlike the soft delete used for clinic users, and gives false when
    /// no row has that id.
    /// </summary>
    public Task<bool> Delete(string id, string mangerId) => db.Change<Manger>(id, x => db.Remove(x));

    /// <summary>
    /// Works on the caller's own row. Gives false when that row is missing or OldPassword fails the
    /// check; otherwise the hash is replaced.
    /// </summary>
    public async Task<bool> ChangePassword(ChangeMangerLoginCreditional model, string mangerId) =>
        await db.Mangers.FindAsync(mangerId) is { } manger
        && hasher.VerifyHashedPassword(manger, manger.PasswordHash, model.OldPassword) != PasswordVerificationResult.Failed
        && await db.Change<Manger>(mangerId, x => { x.PasswordHash = hasher.HashPassword(x, model.NewPassword); x.MangerId = mangerId; });

    public async Task<bool> UpdatePhoto(UpdateUserPhotoModel model, string mangerId) =>
        Convert.TryFromBase64String(model.Photo, new byte[model.Photo.Length], out _)
        && await db.Change<Manger>(mangerId, x => { x.Photo = model.Photo; x.MangerId = mangerId; });
}

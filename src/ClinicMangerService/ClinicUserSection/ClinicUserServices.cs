/*
 * Services behind clinic user administration: user accounts with hashed passwords, roles holding
 * module and permission id lists, per-user module rows and permission lists, and per-user
 * key-value config. Writes go through ClinicDbContext, so each is audited, and most stamp the
 * acting manager's id. ApplyRole ties the pieces together by copying a role's modules and
 * permissions onto each chosen user through the module and permission services. A missing target
 * is reported as null, false, -1 or an empty list.
 */
using ClinicMangerViewModel.ClinicUserSection;
using HealthyPlusCore.Models;
using HealthyPlusModel.ClinicUserSection;
using Microsoft.AspNetCore.Identity;

namespace ClinicMangerService.ClinicUserSection;

public interface IClinicUserService
{
    Task<ClinicUserViewModel?> Insert(ClinicUserViewModel model, string mangerId);
    Task<ClinicUserViewModel?> Edit(ClinicUserViewModel model, string mangerId);
    Task<SearchResponseViewModel> Search(ClinicUserSearchModel model);
    Task<bool> UpdatePassword(UpdatePasswordViewModel model, string mangerId);
    Task<bool> DeactiveClinicUser(string id, string mangerId);
    Task<bool> SetActiveStatus(string id, bool isActive, string mangerId);
    Task<ClinicUserViewModel?> GetById(string id, string mangerId);
    Task<object?> GetActiveDoctorsByClinic(int clinicId);
}

public interface IClinicRoleService : IBaseBusinessService<ClinicRole, ClinicRoleViewModel>
{
    Task<List<ClinicRoleViewModel>> GetByClinicId(int clinicId, string mangerId);
}

public interface IClinicRoleModuleService
{
    Task<ClinicRoleModuleViewModel> GetClinicRoleModule(int clinicId, int clinicRoleId);
    Task<int> Save(ClinicRoleModuleViewModel model, string mangerId);
}

public interface IClinicRolePermissionService
{
    Task<List<int>> GetClinicRolePermission(int clinicRoleId, string mangerId);
    Task<int> Save(ClinicRolePermissionSaveViewModel model, string mangerId);
}

public interface IClinicUserModuleService
{
    Task<ClinicUserModuleViewModel> GetClinicUserModule(int clinicId, string clinicUserId);
    Task<int> Save(ClinicUserModuleViewModel model, string mangerId);
}

public interface IClinicUserPermissionService
{
    Task<List<int>> GetClinicUserPermission(string clinicUserId, string mangerId);
    Task<int> Save(ClinicUserPermissionSaveViewModel model, string mangerId);
}

public interface IClinicUserApplyRoleService
{
    Task<int> ApplyRole(ApplyClinicRoleViewModel model, string mangerId);
}

public interface IClinicUserConfigService
{
    Task<List<ClinicUserConfigViewModel>> GetClinicUserConfig(string clinicUserId);
    Task<List<ClinicUserConfigViewModel>?> Save(List<ClinicUserConfigViewModel> list, string clinicUserId, string mangerId);
}

public class ClinicUserService(ClinicDbContext db) : IClinicUserService
{
    static readonly PasswordHasher<ClinicUser> hasher = new();

    public async Task<ClinicUserViewModel?> Insert(ClinicUserViewModel model, string mangerId)
    {
        // A missing password or a UserName already in use gives null, and nothing is saved.
        if (model.Password == null || await db.ClinicUsers.AnyAsync(x => x.UserName == model.UserName)) return null;
        var user = model.Adapt<ClinicUser>();
        // The key is a new GUID string, and new users start active.
        user.Id = Guid.NewGuid().ToString();
        user.IsActive = true;
        user.MangerId = mangerId;
        user.CreatedDate = DateTime.Now;
        user.PasswordHash = hasher.HashPassword(user, model.Password);
        db.ClinicUsers.Add(user);
        await db.SaveChangesAsync();
        return user.Adapt<ClinicUserViewModel>();
    }

    public async Task<ClinicUserViewModel?> Edit(ClinicUserViewModel model, string mangerId) =>
        await db.Change<ClinicUser>(model.Id, x => { (model.IsActive, model.IsDeleted) = (x.IsActive, x.IsDeleted); model.Adapt(x); x.MangerId = mangerId; })
            ? await GetById(model.Id!, mangerId) : null;

    /// <summary>
    /// SearchText matches part of Name or UserName, a null ClinicId matches every clinic, and the
    /// newest users come first.
    /// </summary>
    public Task<SearchResponseViewModel> Search(ClinicUserSearchModel model) => SearchResponseViewModel.Page(db.ClinicUsers
        .Where(x => (model.ClinicId == null || x.ClinicId == model.ClinicId)
            && (model.SearchText == null || x.Name!.Contains(model.SearchText) || x.UserName.Contains(model.SearchText)))
        .OrderByDescending(x => x.CreatedDate).ProjectToType<ClinicUserViewModel>(), model);

    /// <summary>
    /// Replaces the stored hash with one made from the new password, and gives false when Id
    /// matches no user.
    /// </summary>
    public Task<bool> UpdatePassword(UpdatePasswordViewModel model, string mangerId) =>
        db.Change<ClinicUser>(model.Id, x => { x.PasswordHash = hasher.HashPassword(x, model.Password); x.MangerId = mangerId; });

    /// <summary>
    /// A soft delete: the row stays, flagged with the time of deletion.
    /// </summary>
    public Task<bool> DeactiveClinicUser(string id, string mangerId) =>
        db.Change<ClinicUser>(id, x => { x.IsDeleted = true; x.DeletedDate = DateTime.Now; x.MangerId = mangerId; });

    public Task<bool> SetActiveStatus(string id, bool isActive, string mangerId) =>
        db.Change<ClinicUser>(id, x => { x.IsActive = isActive; x.MangerId = mangerId; });

    public async Task<ClinicUserViewModel?> GetById(string id, string mangerId) =>
        (await db.ClinicUsers.FindAsync(id))?.Adapt<ClinicUserViewModel>();

    public async Task<object?> GetActiveDoctorsByClinic(int clinicId) => await db.ClinicUsers
        .Where(x => x.ClinicId == clinicId && x.IsDoctor && x.IsActive && !x.IsDeleted).ProjectToType<ClinicUserViewModel>().ToListAsync();
}

public class ClinicRoleService(ClinicDbContext db) : BaseBusinessService<ClinicRole, ClinicRoleViewModel>(db), IClinicRoleService
{
    public Task<List<ClinicRoleViewModel>> GetByClinicId(int clinicId, string mangerId) =>
        Set.Where(x => x.ClinicId == clinicId).ProjectToType<ClinicRoleViewModel>().ToListAsync();
}

public class ClinicRoleModuleService(ClinicDbContext db) : IClinicRoleModuleService
{
    /// <summary>
    /// An unknown role, or a role of another clinic, gives an empty ModuleIds rather than null.
    /// </summary>
    public async Task<ClinicRoleModuleViewModel> GetClinicRoleModule(int clinicId, int clinicRoleId) => new()
    {
        ClinicId = clinicId,
        ClinicRoleId = clinicRoleId,
        ModuleIds = await db.ClinicRoles.FindAsync(clinicRoleId) is { } role && role.ClinicId == clinicId ? role.ModuleIds : []
    };

    public async Task<int> Save(ClinicRoleModuleViewModel model, string mangerId)
    {
        var role = await db.ClinicRoles.FindAsync(model.ClinicRoleId);
        // A null role also makes this comparison true, so -1 covers both a missing role and a role
        // of another clinic. Otherwise the result is the number of rows saved.
        if (role?.ClinicId != model.ClinicId) return -1;
        role.ModuleIds = model.ModuleIds;
        role.MangerId = mangerId;
        return await db.SaveChangesAsync();
    }
}

public class ClinicRolePermissionService(ClinicDbContext db) : IClinicRolePermissionService
{
    public async Task<List<int>> GetClinicRolePermission(int clinicRoleId, string mangerId) => (await db.ClinicRoles.FindAsync(clinicRoleId))?.PermissionIds ?? [];

    /// <summary>
    /// Gives 0 on success and -1 when the role does not exist.
    /// </summary>
    public async Task<int> Save(ClinicRolePermissionSaveViewModel model, string mangerId) =>
        await db.Change<ClinicRole>(model.ClinicRoleId, x => { x.PermissionIds = model.PermissionIds; x.MangerId = mangerId; }) ? 0 : -1;
}

public class ClinicUserModuleService(ClinicDbContext db) : IClinicUserModuleService
{
    /// <summary>
    /// Each assigned module is its own ClinicUserModule row, and the ids are read back from those
    /// rows.
    /// </summary>
    public async Task<ClinicUserModuleViewModel> GetClinicUserModule(int clinicId, string clinicUserId) => new()
    {
        ClinicId = clinicId,
        ClinicUserId = clinicUserId,
        ModuleIds = await db.ClinicUserModules.Where(x => x.ClinicId == clinicId && x.ClinicUserId == clinicUserId).Select(x => x.ModuleId).ToListAsync()
    };

    /// <summary>
    /// When the user exists, all of that user's module rows in this clinic are deleted and one row
    /// per id is added, in one save. So 2 old and 3 new ids give 5, and an empty ModuleIds clears
    /// them. An unknown user gives -1.
    /// </summary>
    public async Task<int> Save(ClinicUserModuleViewModel model, string mangerId) => await db.ClinicUsers.AnyAsync(x => x.Id == model.ClinicUserId)
        ? await db.Replace(x => x.ClinicId == model.ClinicId && x.ClinicUserId == model.ClinicUserId,
            model.ModuleIds.Select(id => new ClinicUserModule { ClinicId = model.ClinicId, ClinicUserId = model.ClinicUserId, ModuleId = id, MangerId = mangerId }))
        : -1;
}

public class ClinicUserPermissionService(ClinicDbContext db) : IClinicUserPermissionService
{
    /// <summary>
    /// Permissions are an id list on the user row itself rather than separate rows, and an unknown
    /// user gives an empty list.
    /// </summary>
    public async Task<List<int>> GetClinicUserPermission(string clinicUserId, string mangerId) => (await db.ClinicUsers.FindAsync(clinicUserId))?.PermissionIds ?? [];

    public async Task<int> Save(ClinicUserPermissionSaveViewModel model, string mangerId) =>
        await db.Change<ClinicUser>(model.ClinicUserId, x => { x.PermissionIds = model.PermissionIds; x.MangerId = mangerId; }) ? 0 : -1;
}

public class ClinicUserApplyRoleService(ClinicDbContext db, IClinicUserModuleService userModules, IClinicUserPermissionService userPermissions)
    : IClinicUserApplyRoleService
{
    public async Task<int> ApplyRole(ApplyClinicRoleViewModel model, string mangerId)
    {
        var role = await db.ClinicRoles.FindAsync(model.ClinicRoleId);
        if (role == null) return -1;
        // The role's clinic, not the caller's, picks which module rows are replaced. The
        // permission list is copied into a new list for each user.
        foreach (var id in model.ClinicUserIds)
        {
            await userModules.Save(new() { ClinicId = role.ClinicId, ClinicUserId = id, ModuleIds = role.ModuleIds }, mangerId);
            await userPermissions.Save(new() { ClinicUserId = id, PermissionIds = [.. role.PermissionIds] }, mangerId);
        }
        // This counts the ids passed in, duplicates included, whatever each Save returned, such as
        // -1 for an unknown user.
        return model.ClinicUserIds.Count;
    }
}

public class ClinicUserConfigService(ClinicDbContext db) : IClinicUserConfigService
{
    public Task<List<ClinicUserConfigViewModel>> GetClinicUserConfig(string clinicUserId) =>
        db.ClinicUserConfigs.Where(x => x.ClinicUserId == clinicUserId).ProjectToType<ClinicUserConfigViewModel>().ToListAsync();

    /// <summary>
    /// Gives null when the user does not exist. Otherwise every config row of the user is replaced
    /// by the list, each item mapped onto a new row already bound to the user and manager, and the
    /// list is returned as given.
    /// </summary>
    public async Task<List<ClinicUserConfigViewModel>?> Save(List<ClinicUserConfigViewModel> list, string clinicUserId, string mangerId)
    {
        if (!await db.ClinicUsers.AnyAsync(x => x.Id == clinicUserId)) return null;
        await db.Replace(x => x.ClinicUserId == clinicUserId, list.Select(x => x.Adapt(new ClinicUserConfig { ClinicUserId = clinicUserId, MangerId = mangerId })));
        return list;
    }
}

/*
 * Generic create, read, update and delete for entities keyed by an int Id, mapped to and from view
 * models with Mapster. Writes go through ClinicDbContext, so each is audited. Insert, Edit and
 * Deactivate also stamp the acting manager's id.
 */
using DraleTecModel;

namespace ClinicMangerService;

public interface IBaseBusinessService<TEntity, TViewModel>
{
    Task<List<TViewModel>> GetAll();
    Task<TViewModel?> GetById(int id);
    Task<TViewModel?> Insert(TViewModel model, string mangerId);
    Task<TViewModel?> Edit(TViewModel model, string mangerId);
    Task<bool> Delete(int id);
    Task<bool> Deactivate(int id, string mangerId);
    Task<int> NextCode<T>(int clinicId) where T : class;
}

public abstract class BaseBusinessService<TEntity, TViewModel>(ClinicDbContext db) : IBaseBusinessService<TEntity, TViewModel>
    where TEntity : BaseEntity
{
    protected DbSet<TEntity> Set => db.Set<TEntity>();

    public Task<List<TViewModel>> GetAll() => Set.ProjectToType<TViewModel>().ToListAsync();

    public async Task<TViewModel?> GetById(int id) => await Set.FindAsync(id) is { } row ? row.Adapt<TViewModel>() : default;

    public async Task<TViewModel?> Insert(TViewModel model, string mangerId)
    {
        var row = model.Adapt<TEntity>();
        // A client-sent Id is reset to 0, the value EF Core treats as unset, so the row is added
        // as new.
        row.Id = 0;
        row.MangerId = mangerId;
        Set.Add(row);
        await db.SaveChangesAsync();
        return row.Adapt<TViewModel>();
    }

    public async Task<TViewModel?> Edit(TViewModel model, string mangerId)
    {
        // The model is mapped only to read its Id. The tracked row is then overwritten from the
        // model and read again, and an unknown Id gives default.
        var id = model.Adapt<TEntity>().Id;
        return await db.Change<TEntity>(id, row => { model.Adapt(row); row.MangerId = mangerId; }) ? await GetById(id) : default;
    }

    public Task<bool> Delete(int id) => db.Change<TEntity>(id, row => Set.Remove(row));

    public Task<bool> Deactivate(int id, string mangerId) => db.Change<TEntity>(id, row =>
    {
        db.Entry(row).Property("IsDeleted").CurrentValue = true;
        db.Entry(row).Property("DeletedDate").CurrentValue = DateTime.Now;
        row.MangerId = mangerId;
    });

    /// <summary>
    /// Returns the highest Code among the clinic's rows plus one. The int? cast makes an empty set
    /// give null, so the first code is 1, and codes 3 and 7 give 8.
    /// </summary>
    public async Task<int> NextCode<T>(int clinicId) where T : class =>
        (await db.Set<T>().Where(x => EF.Property<int>(x, "ClinicId") == clinicId).MaxAsync(x => (int?)EF.Property<int>(x, "Code")) ?? 0) + 1;
}

/*
 * Room and stock services built on the generic base. Each adds a per-clinic list of full view
 * models and a short Id, Code and Name list. The per-clinic lists include soft-deleted rows, while
 * the short lists leave them out.
 */
using ClinicMangerViewModel.ClinicSection;
using DraleTecModel.ClinicSection;

namespace ClinicMangerService.ClinicSection;

public interface IClinicRoomService : IBaseBusinessService<ClinicRoom, ClinicRoomViewModel>
{
    Task<List<ClinicRoomViewModel>> GetByClinicId(int clinicId);
    Task<object> GetAllRoomByBranchSimple(List<int> branchList);
}

public interface IClinicStockService : IBaseBusinessService<ClinicStock, ClinicStockViewModel>
{
    Task<List<ClinicStockViewModel>> GetByClinicId(int clinicId);
    Task<object> GetAllSimple(int clinicId);
}

public class ClinicRoomService(ClinicDbContext db) : BaseBusinessService<ClinicRoom, ClinicRoomViewModel>(db), IClinicRoomService
{
    public Task<List<ClinicRoomViewModel>> GetByClinicId(int clinicId) =>
        Set.Where(x => x.ClinicId == clinicId).ProjectToType<ClinicRoomViewModel>().ToListAsync();

    /// <summary>
    /// Rooms are matched by branch rather than clinic, and an empty branchList gives an empty list.
    /// </summary>
    public async Task<object> GetAllRoomByBranchSimple(List<int> branchList) =>
        await Set.Where(x => branchList.Contains(x.BranchId) && !x.IsDeleted).Select(x => new { x.Id, x.Code, x.Name }).ToListAsync();
}

public class ClinicStockService(ClinicDbContext db) : BaseBusinessService<ClinicStock, ClinicStockViewModel>(db), IClinicStockService
{
    public Task<List<ClinicStockViewModel>> GetByClinicId(int clinicId) =>
        Set.Where(x => x.ClinicId == clinicId).ProjectToType<ClinicStockViewModel>().ToListAsync();

    /// <summary>
    /// Returned as object because the element type is anonymous.
    /// </summary>
    public async Task<object> GetAllSimple(int clinicId) =>
        await Set.Where(x => x.ClinicId == clinicId && !x.IsDeleted).Select(x => new { x.Id, x.Code, x.Name }).ToListAsync();
}

using ClinicMangerViewModel.ClinicSection;
using DraleTecModel.ClinicSection;

namespace ClinicMangerService.ClinicSection
{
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
}

using ClinicMangerViewModel.ClinicUserSection;
using HealthyPlusCore.Models;
using HealthyPlusModel.ClinicUserSection;

namespace ClinicMangerService.ClinicUserSection
{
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
}

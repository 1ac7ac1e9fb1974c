using ClinicMangerViewModel.MangerSection;
using HealthyPlusCore.Models;
using HealthyPlusCore.Models.Security;

namespace ClinicMangerService.MangerSection
{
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
}

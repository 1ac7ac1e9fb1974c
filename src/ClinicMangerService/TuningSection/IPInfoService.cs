using HealthyPlusModel.TuningSection;

namespace ClinicMangerService.TuningSection
{
    public interface IIPInfoService
    {
        Task<IPInfo?> IPInfo(string ip, string mangerId);
    }
}

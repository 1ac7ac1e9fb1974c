/*
 * Looks up IP details per manager. A stored row is served when one exists; otherwise the service
 * at IPInfo:Url is called, the call is logged, and a successful result is stored.
 */
using System.Text.Json;
using HealthyPlusModel.TuningSection;

namespace ClinicMangerService.TuningSection;

public interface IIPInfoService
{
    Task<IPInfo?> IPInfo(string ip, string mangerId);
}

public class IPInfoService(ClinicDbContext db, IHttpClientFactory http, IConfiguration config) : IIPInfoService
{
    public async Task<IPInfo?> IPInfo(string ip, string mangerId)
    {
        if (await db.IPInfos.FirstOrDefaultAsync(x => x.Ip == ip && x.MangerId == mangerId) is { } stored) return stored;
        var url = $"{config["IPInfo:Url"]}/{Uri.EscapeDataString(ip)}";
        var response = await http.CreateClient().GetAsync(url);
        var body = await response.Content.ReadAsStringAsync();
        // The call is logged whatever its status, and the log and any new IPInfo row go out in the
        // one save below.
        db.ExternalApiLogs.Add(new() { Url = url, Method = "GET", StatusCode = (int)response.StatusCode, Response = body });
        // Web defaults read camel-case JSON names case-insensitively, and a failed status gives
        // null.
        var info = response.IsSuccessStatusCode ? JsonSerializer.Deserialize<IPInfo>(body, JsonSerializerOptions.Web) : null;
        if (info != null)
        {
            info.Ip = ip;
            info.MangerId = mangerId;
            info.Time = DateTime.Now;
            db.IPInfos.Add(info);
        }
        await db.SaveChangesAsync();
        return info;
    }
}

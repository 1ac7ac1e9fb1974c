/*
 * A stored IP lookup: the address, its country, region, city, organisation and a time.
 */
using DraleTecModel;

namespace HealthyPlusModel.TuningSection;

public class IPInfo : BaseEntity
{
    public string Ip { get; set; } = "";
    public string? Country { get; set; }
    public string? Region { get; set; }
    public string? City { get; set; }
    public string? Org { get; set; }
    public DateTime Time { get; set; }
}

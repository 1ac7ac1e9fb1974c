/*
 * Manager search and account shapes for the manager administration service.
 */
using System.Text.Json.Serialization;
using HealthyPlusCore.Models;

namespace ClinicMangerViewModel.MangerSection;

public class MangerSearchModel : SearchModel
{
}

public class MangerManagementViewModel
{
    public string? Id { get; set; }
    public string UserName { get; set; } = "";
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? Password { get; set; }
    public string? Name { get; set; }
    public string? Email { get; set; }
    public string? Phone { get; set; }
    /// <summary>
    /// Base64 image text. Edit keeps the stored value, and UpdatePhoto sets it.
    /// </summary>
    public string? Photo { get; set; }
}

/*
 * Request and response shapes for clinic users, roles, module and permission assignments, and user
 * config.
 */
using System.Text.Json.Serialization;
using HealthyPlusCore.Models;

namespace ClinicMangerViewModel.ClinicUserSection;

public class ClinicUserViewModel
{
    public string? Id { get; set; }
    public int ClinicId { get; set; }
    public string? Name { get; set; }
    public string UserName { get; set; } = "";
    /// <summary>
    /// Password is left out of the JSON when null, so such an instance carries no password field.
    /// </summary>
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? Password { get; set; }
    public string? Phone { get; set; }
    public bool IsDoctor { get; set; }
    /// <summary>
    /// On edit, these two are taken from the stored user, not from this model.
    /// </summary>
    public bool IsActive { get; set; }
    public bool IsDeleted { get; set; }
}

public class ClinicUserSearchModel : SearchModel
{
    public int? ClinicId { get; set; }
}

public class UpdatePasswordViewModel
{
    public string Id { get; set; } = "";
    public string Password { get; set; } = "";
}

public class ClinicRoleViewModel
{
    public int Id { get; set; }
    public int ClinicId { get; set; }
    public string? Name { get; set; }
}

public class ClinicRoleModuleViewModel
{
    public int ClinicId { get; set; }
    public int ClinicRoleId { get; set; }
    /// <summary>
    /// This is empty when absent, so saving a model without ids clears the assignment.
    /// </summary>
    public List<int> ModuleIds { get; set; } = [];
}

public class ClinicRolePermissionSaveViewModel
{
    public int ClinicRoleId { get; set; }
    public List<int> PermissionIds { get; set; } = [];
}

public class ClinicUserModuleViewModel
{
    public int ClinicId { get; set; }
    public string ClinicUserId { get; set; } = "";
    public List<int> ModuleIds { get; set; } = [];
}

public class ClinicUserPermissionSaveViewModel
{
    public string ClinicUserId { get; set; } = "";
    public List<int> PermissionIds { get; set; } = [];
}

public class ApplyClinicRoleViewModel
{
    public int ClinicRoleId { get; set; }
    /// <summary>
    /// One entry for each user to receive the role; duplicates are processed and counted twice.
    /// </summary>
    public List<string> ClinicUserIds { get; set; } = [];
}

public class ClinicUserConfigViewModel
{
    /// <summary>
    /// Each Key and Value pair becomes one config row of the user.
    /// </summary>
    public string? Key { get; set; }
    public string? Value { get; set; }
}

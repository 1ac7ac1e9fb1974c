/*
 * Clinic user, role, module and config entities. A ClinicUser has a string key and its own manager
 * and date fields rather than the base entity, and keeps its permission ids as a list. A role
 * bundles module and permission ids per clinic; ClinicUserModule links one user to one module, and
 * ClinicUserConfig holds a user's key and value settings.
 */
using DraleTecModel;

namespace HealthyPlusModel.ClinicUserSection;

public class ClinicUser
{
    public string Id { get; set; } = "";
    public int ClinicId { get; set; }
    public string? Name { get; set; }
    public string UserName { get; set; } = "";
    public string PasswordHash { get; set; } = "";
    public string? Phone { get; set; }
    public bool IsDoctor { get; set; }
    public bool IsActive { get; set; }
    public bool IsDeleted { get; set; }
    public DateTime? DeletedDate { get; set; }
    public string? MangerId { get; set; }
    public DateTime CreatedDate { get; set; }
    public List<int> PermissionIds { get; set; } = [];
}

public class ClinicRole : BaseEntity
{
    public int ClinicId { get; set; }
    public string? Name { get; set; }
    public List<int> ModuleIds { get; set; } = [];
    public List<int> PermissionIds { get; set; } = [];
}

public class ClinicUserModule : BaseEntity
{
    public int ClinicId { get; set; }
    public string ClinicUserId { get; set; } = "";
    public int ModuleId { get; set; }
}

public class ClinicUserConfig : BaseEntity
{
    public string ClinicUserId { get; set; } = "";
    public string? Key { get; set; }
    public string? Value { get; set; }
}

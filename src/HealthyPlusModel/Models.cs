using DraleTecModel;

namespace HealthyPlusModel.MangerSection
{
    public class Manger
    {
        public string Id { get; set; } = "";
        public string UserName { get; set; } = "";
        public string PasswordHash { get; set; } = "";
        public string? Name { get; set; }
        public string? Email { get; set; }
        public string? Phone { get; set; }
        public string? Photo { get; set; }
        public string? MangerId { get; set; }
        public DateTime CreatedDate { get; set; }
    }

    public class RefreshToken
    {
        public int Id { get; set; }
        public string Token { get; set; } = "";
        public string MangerId { get; set; } = "";
        public Manger? Manger { get; set; }
        public DateTime ExpiresUtc { get; set; }
    }
}

namespace HealthyPlusModel.ClinicUserSection
{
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
    }

    public class ClinicRole : BaseEntity
    {
        public int ClinicId { get; set; }
        public string? Name { get; set; }
    }

    public class ClinicRoleModule : BaseEntity
    {
        public int ClinicRoleId { get; set; }
        public int ModuleId { get; set; }
    }

    public class ClinicRolePermission : BaseEntity
    {
        public int ClinicRoleId { get; set; }
        public int PermissionId { get; set; }
    }

    public class ClinicUserModule : BaseEntity
    {
        public int ClinicId { get; set; }
        public string ClinicUserId { get; set; } = "";
        public int ModuleId { get; set; }
    }

    public class ClinicUserPermission : BaseEntity
    {
        public string ClinicUserId { get; set; } = "";
        public int PermissionId { get; set; }
    }

    public class ClinicUserConfig : BaseEntity
    {
        public string ClinicUserId { get; set; } = "";
        public string? Key { get; set; }
        public string? Value { get; set; }
    }
}

namespace HealthyPlusModel.TuningSection
{
    public class IPInfo : BaseEntity
    {
        public string Ip { get; set; } = "";
        public string? Country { get; set; }
        public string? Region { get; set; }
        public string? City { get; set; }
        public string? Org { get; set; }
        public DateTime Time { get; set; }
    }
}

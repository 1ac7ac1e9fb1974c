/*
 * Manager accounts with a hashed password and optional photo, and refresh tokens that name their
 * manager by MangerId and expire at a UTC time.
 */
namespace HealthyPlusModel.MangerSection;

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

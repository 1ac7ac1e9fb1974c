/*
 * Request and response shapes for sign-in, token refresh, password and photo change, and the
 * issued token pair with its two expiry times.
 */
using System.ComponentModel.DataAnnotations;

namespace HealthyPlusCore.Models.Security;

public class TokenRequest
{
    [Required] public string UserName { get; set; } = "";
    [Required] public string Password { get; set; } = "";
}

public class RefreshTokenRequest
{
    public string? RefreshToken { get; set; }
}

public class ChangeMangerLoginCreditional
{
    public string OldPassword { get; set; } = "";
    public string NewPassword { get; set; } = "";
}

public class UpdateUserPhotoModel
{
    public string Photo { get; set; } = "";
}

public record AccessToken(string Token, DateTime ExpiresUtc, string RefreshToken, DateTime RefreshExpiresUtc);

/// <summary>
/// A failed sign-in leaves AccessToken null; a successful one carries the pair.
/// </summary>
public record AuthenticateResult(bool IsAuthenticated, AccessToken? AccessToken = null);

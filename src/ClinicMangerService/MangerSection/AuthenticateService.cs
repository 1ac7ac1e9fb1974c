/*
 * Manager sign-in. A user name and password are checked against the stored hash. A successful
 * check, or a caller that already holds a Manger, gets a signed JWT plus a new refresh token
 * stored in the database.
 */
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;
using HealthyPlusCore.Models.Security;
using HealthyPlusModel.MangerSection;
using Microsoft.AspNetCore.Identity;
using Microsoft.IdentityModel.JsonWebTokens;
using Microsoft.IdentityModel.Tokens;

namespace ClinicMangerService.MangerSection;

public interface IAuthenticateService
{
    Task<AuthenticateResult> IsAuthenticated(TokenRequest request);
    Task<AuthenticateResult> IsAuthenticated(Manger manger);
}

public class AuthenticateService(ClinicDbContext db, IConfiguration config) : IAuthenticateService
{
    /// <summary>
    /// The HMAC key is built from the UTF-8 bytes of Jwt:Key, using configuration alone.
    /// </summary>
    public static SymmetricSecurityKey SigningKey(IConfiguration config) => new(Encoding.UTF8.GetBytes(config["Jwt:Key"]!));

    /// <summary>
    /// An unknown user name and a failed check both give false, while a match that needs rehashing
    /// still signs in.
    /// </summary>
    public async Task<AuthenticateResult> IsAuthenticated(TokenRequest request) =>
        await db.Mangers.FirstOrDefaultAsync(x => x.UserName == request.UserName) is { } manger
        && new PasswordHasher<Manger>().VerifyHashedPassword(manger, manger.PasswordHash, request.Password) != PasswordVerificationResult.Failed
            ? await IsAuthenticated(manger) : new(false);

    // A JWT carrying the manager's id, and a new stored refresh token.
    public async Task<AuthenticateResult> IsAuthenticated(Manger manger)
    {
        // The lifetime in minutes comes from Jwt:AccessMinutes. A missing setting reads as 0,
        // giving a token that expires at once.
        var expires = DateTime.UtcNow.AddMinutes(config.GetValue<int>("Jwt:AccessMinutes"));
        var token = new JsonWebTokenHandler().CreateToken(new SecurityTokenDescriptor
        {
            Subject = new ClaimsIdentity([new Claim(ClaimTypes.NameIdentifier, manger.Id)]),
            Expires = expires,
            SigningCredentials = new(SigningKey(config), SecurityAlgorithms.HmacSha256)
        });
        var refresh = new RefreshToken
        {
            Token = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32)),
            MangerId = manger.Id,
            ExpiresUtc = DateTime.UtcNow.AddDays(config.GetValue<int>("Jwt:RefreshDays"))
        };
        db.RefreshTokens.Add(refresh);
        await db.SaveChangesAsync();
        return new(true, new(token, expires, refresh.Token, refresh.ExpiresUtc));
    }
}

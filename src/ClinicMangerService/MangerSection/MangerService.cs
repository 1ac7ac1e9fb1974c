/*
 * Looks up a refresh token with its owning manager loaded, and removes refresh tokens by their
 * value.
 */
using HealthyPlusModel.MangerSection;

namespace ClinicMangerService.MangerSection;

public interface IMangerService
{
    Task<RefreshToken?> GetRefreshToken(string token);
    Task RemoveRefreshToken(string token);
}

public class MangerService(ClinicDbContext db) : IMangerService
{
    public Task<RefreshToken?> GetRefreshToken(string token) =>
        db.RefreshTokens.Include(x => x.Manger).FirstOrDefaultAsync(x => x.Token == token);

    public async Task RemoveRefreshToken(string token)
    {
        // Every row with that value is removed, and the save runs even when none match.
        db.RefreshTokens.RemoveRange(db.RefreshTokens.Where(x => x.Token == token));
        await db.SaveChangesAsync();
    }
}

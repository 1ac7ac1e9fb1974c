using System.ComponentModel.DataAnnotations;
using Microsoft.EntityFrameworkCore;

namespace HealthyPlusCore.Models
{
    public class SearchModel
    {
        public int PageNumber { get; set; } = 1;
        public int PageSize { get; set; } = 10;
        public string? SearchText { get; set; }
    }

    public class SearchResponseViewModel
    {
        public int TotalCount { get; set; }
        public object Data { get; set; } = new();

        /// <summary>
        /// One page of an ordered query, with the count of all its rows.
        /// </summary>
        public static async Task<SearchResponseViewModel> Page<T>(IQueryable<T> query, SearchModel model) => new()
        {
            TotalCount = await query.CountAsync(),
            Data = await query.Skip((model.PageNumber - 1) * model.PageSize).Take(model.PageSize).ToListAsync()
        };
    }
}

namespace HealthyPlusCore.Models.Security
{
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

    public record AuthenticateResult(bool IsAuthenticated, AccessToken? AccessToken = null);
}

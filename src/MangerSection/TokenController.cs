/*
 * Issues, refreshes and revokes access tokens at the root routes Token, Token/Refresh and
 * Token/Logout. A login request is checked by the authentication service. A refresh looks up the
 * stored refresh token through the manager service and re-authenticates its manager. Logout
 * removes the stored refresh token. Only access tokens are sent back in the response bodies.
 */
using ClinicMangerService.MangerSection;
using HealthyPlusCore.Models.Security;
using Microsoft.AspNetCore.Mvc;

namespace ClinicMangerServer.Controllers.MangerSection
{
    /// <summary>
    /// The empty class route puts each action's own Route value right under the site root, for
    /// example POST /Token/Refresh.
    /// </summary>
    [Route("")]
    [ApiController]
    public class TokenController : ControllerBase
    {
        #region Ctor
        private readonly IAuthenticateService authenticate;
        private readonly IMangerService mangerService;

        public TokenController(IAuthenticateService authService, IMangerService mangerService)
        {
            this.authenticate = authService;
            this.mangerService = mangerService;
        }
        #endregion

        #region Public Methods
        [HttpPost]
        [Route("Token")]
        public async Task<IActionResult> RequestToken([FromBody] TokenRequest request)
        {
            // Invalid request fields answer 400 with the model state errors, before any
            // authentication call is made.
            if (!ModelState.IsValid)
            {
                return BadRequest(ModelState);
            }
            var auth = await authenticate.IsAuthenticated(request);
            // A failed login answers 400 with the Unauthorized result object as its value; a
            // successful one answers 200 with only the access token.
            return auth.IsAuthenticated == false ? BadRequest(Unauthorized()) : Ok(auth.AccessToken);
        }

        [HttpPost]
        [Route("Token/Refresh")]
        public async Task<IActionResult> RefreshToken(RefreshTokenRequest refreshToken)
        {
            // An empty or missing refresh token answers 400 with no body before any lookup.
            if (string.IsNullOrEmpty(refreshToken.RefreshToken))
                return BadRequest();

            var user = await mangerService.GetRefreshToken(refreshToken.RefreshToken);
            // A missing record, a record without its manager, or an expiry time earlier than the
            // current UTC time all answer 400 with "Login.AutoLogout".
            if (user == null || user.Manger == null || user.ExpiresUtc < DateTime.UtcNow)
                return BadRequest("Login.AutoLogout");

            // The stored manager is authenticated again to mint a new access token; if that fails,
            // the same "Login.AutoLogout" text is returned.
            var result = await authenticate.IsAuthenticated(user.Manger);
            return result.IsAuthenticated == false ? BadRequest("Login.AutoLogout") : Ok(result.AccessToken);
        }

        [HttpPost]
        [Route("Token/Logout")]
        public async Task<IActionResult> Logout(RefreshTokenRequest refreshToken)
        {
            if (string.IsNullOrEmpty(refreshToken.RefreshToken))
                return BadRequest();

            // The token is handed to the manager service for removal, and the action returns 200
            // once that call completes without throwing.
            await mangerService.RemoveRefreshToken(refreshToken.RefreshToken);

            return Ok();
        }
        #endregion
    }
}

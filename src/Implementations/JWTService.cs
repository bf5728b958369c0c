/*
 * Issues and checks HMAC-SHA256 signed JSON Web Tokens for a user. BuildToken packs the user's
 * name, role, type, login id and designation into claims and signs them. ValidateToken verifies a
 * token's signature and reads those claims back into a UserInfoResponse. Both methods use the
 * secret, issuer and lifetime read once in the constructor, so a token validates only against the
 * same secret that built it.
 */
using CYRAREL.SELNOVIA.Infrastructure.Interfaces;
using CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Responses;
using Microsoft.Extensions.Configuration;
using Microsoft.IdentityModel.Tokens;
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Security.Claims;
using System.Text;

namespace CYRAREL.SELNOVIA.Infrastructure.Implementations
{
    public class JWTService : IJWTService
    {
        private readonly IConfiguration _configuration;
        private readonly ILogger _logger;
        private int EXPIRY_DURATION_MINUTES;
        private string SECRET;
        private string ISSUER;

        public JWTService(IConfiguration configuration, ILogger logger)
        {
            _configuration = configuration;
            _logger = logger;
            SECRET = _configuration.GetSection("JWT:Secret").Value;
            ISSUER = _configuration.GetSection("JWT:ValidIssuer").Value;
            // int.Parse throws if JWT:EXPIRY_MINUTES is missing or not a whole number, so the
            // service cannot be constructed without a valid lifetime.
            EXPIRY_DURATION_MINUTES = int.Parse(_configuration.GetSection("JWT:EXPIRY_MINUTES").Value);

        }

        //Build Token
        public AuthenticationResponse BuildToken(UserInfoResponse user)
        {
            // ValidateToken looks these claim types up later. The login id travels as the Email
            // claim, the user type as NameIdentifier and the designation as GivenName. The Role
            // claim is written but never read back.
            var claims = new[] {
                new Claim(ClaimTypes.Name, user.Name),
                new Claim(ClaimTypes.Role, user.Role.ToString()),
                new Claim(ClaimTypes.NameIdentifier,user.Type),
                new Claim(ClaimTypes.Email, user.LoginId),
                new Claim(ClaimTypes.GivenName, user.Designation),
            };

            // Expiry is the current time plus the configured minutes, so 60 gives a token valid
            // for one hour. The same value is returned to the caller alongside the token.
            var expiry = DateTime.Now.AddMinutes(EXPIRY_DURATION_MINUTES);

            // The key is the UTF-8 bytes of the configured secret, and ValidateToken derives its
            // key the same way, which is why the two methods agree.
            SymmetricSecurityKey securityKey = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(SECRET));

            SigningCredentials signingCredentials = new SigningCredentials(securityKey, SecurityAlgorithms.HmacSha256);

            // The configured issuer is used as both the issuer and the audience of the token.
            JwtSecurityToken tokenDescriptor = new JwtSecurityToken(ISSUER, ISSUER, claims, expires: expiry, signingCredentials: signingCredentials);

            string token = new JwtSecurityTokenHandler().WriteToken(tokenDescriptor);

            return new AuthenticationResponse { Expiry = expiry, Token = token };
        }

        public UserInfoResponse ValidateToken(string token)
        {
            UserInfoResponse user = null;

            var securityKey = new SymmetricSecurityKey(Encoding.UTF8.GetBytes(SECRET));

            var handler = new JwtSecurityTokenHandler();

            try
            {
                // Issuer and audience checks are off, so only the signature decides acceptance
                // here, along with the handler's default lifetime check. That lifetime check makes
                // an expired token throw.
                handler.ValidateToken(token, new TokenValidationParameters
                {
                    ValidateIssuerSigningKey = true,
                    ValidateIssuer = false,
                    ValidateAudience = false,
                    ValidIssuer = ISSUER,
                    ValidAudience = ISSUER,
                    IssuerSigningKey = securityKey
                }, out SecurityToken validatedToken);

                var jwtToken = (JwtSecurityToken)validatedToken;

                // First throws InvalidOperationException if a claim is absent. That exception is
                // not in the filter below, so it reaches the caller unwrapped and unlogged.
                var loginId = jwtToken.Claims.First(x => x.Type == ClaimTypes.Email).Value;
                var type = jwtToken.Claims.First(x => x.Type == ClaimTypes.NameIdentifier).Value;
                var name = jwtToken.Claims.First(x => x.Type == ClaimTypes.Name).Value;
                var designation = jwtToken.Claims.First(x => x.Type == ClaimTypes.GivenName).Value;
                // The role is not restored, so the returned user carries only login id, type, name
                // and designation.
                user = new UserInfoResponse { LoginId = loginId, Type = type, Name = name, Designation = designation };
            }
            catch (Exception ex) when (ex is SecurityTokenExpiredException ||
                  ex is SecurityTokenValidationException ||
                  ex is SecurityTokenMalformedException ||
                  ex is SecurityTokenInvalidTypeException ||
                  ex is SecurityTokenException)
            {
                _logger.Error(ex);
                // Rethrows as a plain Exception with only the message, so callers lose the
                // specific token exception type, while the full exception is still logged above.
                throw new Exception(ex.Message);
            }
            return user;
        }
    }
}

/*
 * Declares how tokens are built from a user and validated back into one; JWTService implements it.
 */
using CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Responses;

namespace CYRAREL.SELNOVIA.Infrastructure.Interfaces
{
    public interface IJWTService
    {
        AuthenticationResponse BuildToken(UserInfoResponse user);

        UserInfoResponse ValidateToken(string token);
    }
}

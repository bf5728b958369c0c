/*
 * Reuses every UserInfoResponse property as the input to UpdateUserProfile.
 */
using CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Responses;
using CYRAREL.SELNOVIA.Infrastructure.Models.Database;

namespace CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Requests
{
    public class UserInfoRequest : UserInfoResponse
    {
    }
}

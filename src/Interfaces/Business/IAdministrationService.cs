/*
 * Declares the administration operations, each returning its result wrapped in Response: sign-in,
 * two forgot-password forms, profile update, and role and role-permission management.
 */
using CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Requests;
using CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Responses;
using CYRAREL.SELNOVIA.Infrastructure.Models.Database;
using System.Collections.Generic;

namespace CYRAREL.SELNOVIA.Infrastructure.Interfaces.Business
{
    public interface IAdministrationService
    {
        Response<UserInfoResponse> SignIn(SignInRequest request);
        /// <summary>
        /// The two ForgotPassword overloads differ only by argument: a login id alone, or a full
        /// ForgotPasswordRequest.
        /// </summary>
        Response<bool> ForgotPassword(string loginId);
        Response<bool> ForgotPassword(ForgotPasswordRequest request);
        Response<bool> UpdateUserProfile(UserInfoRequest request);

        Response<bool> CreateUpdateRole(RoleRequest request);
        Response<IList<Roles>> GetRoles();
        Response<bool> CreateRolePermissions(IList<RolePermissionRequest> request);
        Response<IList<RolePermissions>> GetRolePermissions(int roleId);
    }
}

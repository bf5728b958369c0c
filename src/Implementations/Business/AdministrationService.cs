/*
 * Handles back-office user accounts and role permissions on top of the shared unit of work. Users
 * are found by login through FindUser. A password matches when the utility's Encrypt of the stored
 * salt and the supplied password equals the stored value. Password reset takes two calls: the
 * first stores a fresh key on the user and e-mails it, and the second accepts that key with a new
 * password and clears it. Role permissions are replaced per role inside one transaction.
 */
using CYRAREL.SELNOVIA.Infrastructure.Interfaces;
using CYRAREL.SELNOVIA.Infrastructure.Interfaces.Business;
using CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Requests;
using CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Responses;
using CYRAREL.SELNOVIA.Infrastructure.Models.Database;
using Dapper;
using Microsoft.Extensions.Configuration;
using System.Net;

namespace CYRAREL.SELNOVIA.Infrastructure.Implementations.Business
{
    public class AdministrationService : IAdministrationService
    {
        private readonly IUnitOfWork _unitOfWork;
        private readonly IUtilityFunctions _utility;
        private readonly IConfiguration _configuration;

        public AdministrationService(IUnitOfWork unitOfWork, IUtilityFunctions utility, IConfiguration configuration)
        {
            _unitOfWork = unitOfWork;
            _utility = utility;
            _configuration = configuration;
        }

        public Response<UserInfoResponse> SignIn(SignInRequest request)
        {
            var user = FindUser(request.LoginId);
            // A missing user and a wrong password both give the same Unauthorized response with no
            // data.
            if (user == null || _utility.Encrypt(user.PasswordSalt, request.Password) != user.Password)
            {
                return new Response<UserInfoResponse> { StatusCode = HttpStatusCode.Unauthorized };
            }
            var info = new UserInfoResponse { Id = user.Id, Name = user.Name, LoginId = user.LoginId, Designation = user.Designation, Role = user.RoleId, Type = user.Type };
            return new Response<UserInfoResponse> { Data = info };
        }

        public Response<bool> ForgotPassword(string loginId)
        {
            var user = FindUser(loginId);
            if (user == null)
            {
                return new Response<bool> { StatusCode = HttpStatusCode.NotFound };
            }
            // Format "N" gives 32 hex digits with no hyphens. A repeat request overwrites the
            // earlier key, so only the most recently sent key will match.
            user.PasswordResetKey = Guid.NewGuid().ToString("N");
            _unitOfWork.UsersRepository.Update(user);
            // The key is saved before the mail is sent. The sender name and address come from the
            // SMTP:FROM_NAME and SMTP:FROM_EMAIL settings.
            _utility.SendEmail(user.LoginId, "Password reset", "Your password reset key: " + user.PasswordResetKey, _configuration["SMTP:FROM_NAME"], _configuration["SMTP:FROM_EMAIL"]);
            return new Response<bool> { Data = true };
        }

        public Response<bool> ForgotPassword(ForgotPasswordRequest request)
        {
            var user = FindUser(request.LoginId);
            // If no key is stored, the request is refused even when it also carries an empty key,
            // so this overload only works after the single-argument overload has stored one.
            if (user == null || string.IsNullOrEmpty(user.PasswordResetKey) || user.PasswordResetKey != request.PasswordResetKey)
            {
                return new Response<bool> { StatusCode = HttpStatusCode.Unauthorized };
            }
            user.Password = _utility.Encrypt(user.PasswordSalt, request.Password);
            // Clearing the key makes it single use, because a second call with the same key fails
            // the empty-key check.
            user.PasswordResetKey = null;
            return new Response<bool> { Data = _unitOfWork.UsersRepository.Update(user) };
        }

        public Response<bool> UpdateUserProfile(UserInfoRequest request)
        {
            var user = FindUser(request.LoginId);
            if (user == null)
            {
                return new Response<bool> { StatusCode = HttpStatusCode.NotFound };
            }
            // Only Name and Designation change; password, role and type keep the values from the
            // loaded row.
            user.Name = request.Name;
            user.Designation = request.Designation;
            return new Response<bool> { Data = _unitOfWork.UsersRepository.Update(user) };
        }

        public Response<bool> CreateUpdateRole(RoleRequest request)
        {
            var role = new Roles { Id = request.Id, Name = request.Name, Status = request.Status };
            // Id 0 inserts, and a positive result from Add counts as success; any other Id updates
            // and returns Update's result.
            var saved = request.Id == 0 ? _unitOfWork.RolesRepository.Add(role) > 0 : _unitOfWork.RolesRepository.Update(role);
            return new Response<bool> { Data = saved };
        }

        public Response<IList<Roles>> GetRoles() => new Response<IList<Roles>> { Data = _unitOfWork.RolesRepository.GetAll().ToList() };

        /// <summary>
        /// Every role that appears in the list loses all its permission rows, and then the listed
        /// rows are inserted, so the list becomes the full permission set for those roles. Roles
        /// absent from the list are untouched. All statements share the transaction from Begin and
        /// are committed once at the end. An empty list deletes and adds nothing but still returns
        /// true.
        /// </summary>
        public Response<bool> CreateRolePermissions(IList<RolePermissionRequest> request)
        {
            var transaction = _unitOfWork.Begin();
            // Distinct issues one delete per role, even when a role has many entries in the list.
            foreach (var roleId in request.Select(p => p.RoleId).Distinct())
            {
                _unitOfWork.RolePermissionsRepository.Execute(new CommandDefinition("DELETE FROM RolePermissions WHERE RoleId = @roleId", new { roleId }, transaction));
            }
            foreach (var p in request)
            {
                var permission = new RolePermissions { RoleId = p.RoleId, MenuId = p.MenuId, AllowView = p.AllowView, AllowDelete = p.AllowDelete, AllowUpdate = p.AllowUpdate, AllowNew = p.AllowNew };
                _unitOfWork.RolePermissionsRepository.Add(permission, transaction);
            }
            _unitOfWork.Commit();
            return new Response<bool> { Data = true };
        }

        public Response<IList<RolePermissions>> GetRolePermissions(int roleId) =>
            new Response<IList<RolePermissions>> { Data = _unitOfWork.RolePermissionsRepository.GetAll(p => p.RoleId == roleId).ToList() };

        private Users FindUser(string loginId) => _unitOfWork.UsersRepository.Get(u => u.LoginId == loginId);
    }
}

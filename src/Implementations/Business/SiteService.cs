/*
 * Handles storefront customers: sign-up, sign-in, profile, password reset and change, and
 * estimates. Customers are found by login through FindCustomer. Each customer has its own salt,
 * and a password matches when Encrypt of that salt and the supplied password equals the stored
 * value. Profile and sign-in replies go through Info, which copies only the name, login and phone.
 * EstimatesSql is shared with CoreService.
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
    public class SiteService : ISiteService
    {
        /// <summary>
        /// Ends without a WHERE clause, so callers append their own filter or use it as is. The
        /// LEFT JOIN keeps estimates that have no category group, leaving the group name and logo
        /// null.
        /// </summary>
        internal const string EstimatesSql = "SELECT e.*, g.Name AS CategoryGroupName, g.Logo AS CategoryGroupRelativeUrl "
            + "FROM Estimates e LEFT JOIN CategoryGroups g ON g.Id = e.CategoryGroupId";

        private readonly IUnitOfWork _unitOfWork;
        private readonly IUtilityFunctions _utility;
        private readonly IConfiguration _configuration;

        public SiteService(IUnitOfWork unitOfWork, IUtilityFunctions utility, IConfiguration configuration)
        {
            _unitOfWork = unitOfWork;
            _utility = utility;
            _configuration = configuration;
        }

        public Response<UserInfoResponse> SignUp(CustomerSignupRequest request)
        {
            // An existing login gives Conflict, and nothing is written.
            if (FindCustomer(request.LoginId) != null)
            {
                return new Response<UserInfoResponse> { StatusCode = HttpStatusCode.Conflict };
            }
            // Every customer gets a new 32-hex-digit salt, which is stored beside the encrypted
            // password.
            var salt = Guid.NewGuid().ToString("N");
            var customer = new Customers { LoginId = request.LoginId, Name = request.Name, Phone = request.Phone, PasswordSalt = salt, Password = _utility.Encrypt(salt, request.Password) };
            var id = _unitOfWork.CustomersRepository.Add(customer);
            // The returned Id is the value Add produced, and Type is always "Customer".
            return new Response<UserInfoResponse> { Data = new UserInfoResponse { Id = id, Name = customer.Name, LoginId = customer.LoginId, Type = "Customer", Designation = string.Empty } };
        }

        public Response<bool> UpdateProfile(CustomerSignupRequest request, long id)
        {
            var customer = _unitOfWork.CustomersRepository.Get(id);
            if (customer == null)
            {
                return new Response<bool> { StatusCode = HttpStatusCode.NotFound };
            }
            customer.Name = request.Name;
            customer.Phone = request.Phone;
            // Only Name and Phone change. The customer is found by database id here, not by login.
            return new Response<bool> { Data = _unitOfWork.CustomersRepository.Update(customer) };
        }

        public Response<CustomerInfoResponse> SignIn(CustomerSignInRequest request)
        {
            var customer = FindCustomer(request.LoginId);
            // A missing customer and a wrong password both give the same Unauthorized response.
            if (customer == null || _utility.Encrypt(customer.PasswordSalt, request.Password) != customer.Password)
            {
                return new Response<CustomerInfoResponse> { StatusCode = HttpStatusCode.Unauthorized };
            }
            return new Response<CustomerInfoResponse> { Data = Info(customer) };
        }

        public Response<bool> Estimates(EstimateRequest request)
        {
            var estimate = new Estimates { LoginId = request.LoginId, CategoryGroupId = request.CategoryGroupId, Description = request.Description, Status = request.Status };
            // A positive result from Add counts as success.
            return new Response<bool> { Data = _unitOfWork.EstimatesRepository.Add(estimate) > 0 };
        }

        public Response<IList<EstimateResponse>> Estimates(string loginId)
        {
            var command = new CommandDefinition(EstimatesSql + " WHERE e.LoginId = @loginId", new { loginId });
            return new Response<IList<EstimateResponse>> { Data = _unitOfWork.GetCustomList<EstimateResponse>(command).ToList() };
        }

        public Response<CustomerInfoResponse> GetProfile(string loginId)
        {
            var customer = FindCustomer(loginId);
            if (customer == null)
            {
                return new Response<CustomerInfoResponse> { StatusCode = HttpStatusCode.NotFound };
            }
            return new Response<CustomerInfoResponse> { Data = Info(customer) };
        }

        public Response<bool> ForgotPassword(string loginId)
        {
            var customer = FindCustomer(loginId);
            if (customer == null)
            {
                return new Response<bool> { StatusCode = HttpStatusCode.NotFound };
            }
            // The new password is the first 10 of a GUID's 32 hex digits. Its encrypted form, made
            // with the existing salt, is saved before the plain value is passed to SendEmail along
            // with the login id.
            var password = Guid.NewGuid().ToString("N")[..10];
            customer.Password = _utility.Encrypt(customer.PasswordSalt, password);
            _unitOfWork.CustomersRepository.Update(customer);
            _utility.SendEmail(loginId, "Your new password", "Your new password: " + password, _configuration["SMTP:FROM_NAME"], _configuration["SMTP:FROM_EMAIL"]);
            return new Response<bool> { Data = true };
        }

        public Response<bool> UpdatePassword(string loginId, string password, string passwordSalt)
        {
            var customer = FindCustomer(loginId);
            if (customer == null)
            {
                return new Response<bool> { StatusCode = HttpStatusCode.NotFound };
            }
            // The caller's salt replaces the stored one and is also used to encrypt the password,
            // so the pair stays consistent for later sign-ins.
            customer.Password = _utility.Encrypt(passwordSalt, password);
            customer.PasswordSalt = passwordSalt;
            return new Response<bool> { Data = _unitOfWork.CustomersRepository.Update(customer) };
        }

        private Customers FindCustomer(string loginId) => _unitOfWork.CustomersRepository.Get(c => c.LoginId == loginId);

        private static CustomerInfoResponse Info(Customers customer) =>
            new CustomerInfoResponse { Name = customer.Name, LoginId = customer.LoginId, Phone = customer.Phone };
    }
}

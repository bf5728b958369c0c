/*
 * Declares the site-facing customer contract for sign-up, sign-in, profile, estimates and
 * passwords, each answered through a Response<T> wrapper.
 */
using CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Requests;
using CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Responses;

namespace CYRAREL.SELNOVIA.Infrastructure.Interfaces.Business;

public interface ISiteService
{
      Response<UserInfoResponse> SignUp(CustomerSignupRequest request);
      /// <summary>
      /// Reuses the sign-up request type and takes the target id separately.
      /// </summary>
      Response<bool> UpdateProfile(CustomerSignupRequest request, long id);
  

        Response<CustomerInfoResponse> SignIn(CustomerSignInRequest request);

        Response<bool> Estimates(EstimateRequest request);
        /// <summary>
        /// Overloads Estimates: a login id string yields a list rather than a bool.
        /// </summary>
        Response<IList<EstimateResponse>> Estimates(string loginId);
        Response<CustomerInfoResponse> GetProfile(string loginId);
        Response<bool> ForgotPassword(string loginId);
        Response<bool> UpdatePassword(string loginId, string password, string passwordSalt);



}

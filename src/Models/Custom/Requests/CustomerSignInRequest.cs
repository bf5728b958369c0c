/*
 * Credentials a customer submits to sign in.
 */
namespace CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Requests
{
    public class CustomerSignInRequest
    {
        public string LoginId { get; set; }
        public string Password { get; set; }
    }
}

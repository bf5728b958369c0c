/*
 * Data for resetting a password: login id, new password and reset key.
 */
namespace CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Requests
{
    public class ForgotPasswordRequest
    {
        public string LoginId { get; set; }
        public string Password { get; set; }
        public string PasswordResetKey { get; set; }
    }
}

/*
 * Carries customer sign-up data; profile updates reuse it and take the customer id separately
 * instead of using LoginId.
 */
namespace CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Requests
{
    public class CustomerSignupRequest
    {
        public string Name { get; set; }
        public string LoginId { get; set; }
        public string Phone { get; set; }
        public string Password { get; set; }
    }
}

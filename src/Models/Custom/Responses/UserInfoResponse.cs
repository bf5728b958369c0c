/*
 * Returns a signed-in user's public details; Role is a number, and no password or salt is
 * included.
 */
namespace CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Responses
{
    public class UserInfoResponse
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string LoginId { get; set; }
        public string Designation { get; set; }
        public int Role { get; set; }
        public string Type { get; set; }
    }
}

/*
 * Database row for a staff user. RoleId links a role, and the password is stored next to its own
 * PasswordSalt and a PasswordResetKey.
 */
namespace CYRAREL.SELNOVIA.Infrastructure.Models.Database
{
    public class Users : BaseModel
    {
        public string LoginId { get; set; }
        public string Name { get; set; }
        public string Designation { get; set; }
        public int RoleId { get; set; }
        public string Type { get; set; }
        public string Password { get; set; }
        public string PasswordSalt { get; set; }
        public string PasswordResetKey { get; set; }
    }
}

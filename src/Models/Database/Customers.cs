/*
 * Database row for a customer account, found at sign-in by LoginId, with its password and salt
 * stored in separate columns.
 */
namespace CYRAREL.SELNOVIA.Infrastructure.Models.Database
{
    public class Customers : BaseModel
    {
        public string LoginId { get; set; }
        public string Name { get; set; }
        public string Phone { get; set; }
        public string Password { get; set; }
        public string PasswordSalt { get; set; }
    }
}

/*
 * Database row for a contact; EntityId ties it to the record it belongs to.
 */
namespace CYRAREL.SELNOVIA.Infrastructure.Models.Database
{
    public class Contacts : BaseModel
    {
        public long EntityId { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
    }
}

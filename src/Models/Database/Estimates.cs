/*
 * Database row for an estimate; its Status hides the inherited member of that name, so it is
 * stored as text.
 */
namespace CYRAREL.SELNOVIA.Infrastructure.Models.Database
{
    public class Estimates : BaseModel
    {
        public string LoginId { get; set; }
        public long CategoryGroupId { get; set; }
        public string Description { get; set; }
        public new string Status { get; set; }
    }
}

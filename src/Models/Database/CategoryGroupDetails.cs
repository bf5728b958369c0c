/*
 * Stored membership of a category in a category group, with a sort position.
 */
namespace CYRAREL.SELNOVIA.Infrastructure.Models.Database
{
    public class CategoryGroupDetails : BaseModel
    {
        public long CategoryGroupId { get; set; }
        public long CategoryId { get; set; }
        public int SortOrder { get; set; }
    }
}

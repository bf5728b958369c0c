/*
 * Database row for a category group; listings order groups by SortOrder.
 */
namespace CYRAREL.SELNOVIA.Infrastructure.Models.Database
{
    public class CategoryGroups : BaseModel
    {
        public string Name { get; set; }
        public string Logo { get; set; }
        public int SortOrder { get; set; }
    }
}

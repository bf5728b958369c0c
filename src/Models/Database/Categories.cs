/*
 * Database row for a category; ParentId points at another category row.
 */
namespace CYRAREL.SELNOVIA.Infrastructure.Models.Database
{
    public class Categories : BaseModel
    {
        public string Name { get; set; }
        public long ParentId { get; set; }
        public string Logo { get; set; }
    }
}

/*
 * Database row for a menu entry, listed by ascending SortOrder.
 */
namespace CYRAREL.SELNOVIA.Infrastructure.Models.Database
{
    public class Menus : BaseModel
    {
        public string Name { get; set; }
        public int SortOrder { get; set; }
    }
}

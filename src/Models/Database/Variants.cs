/*
 * Stored variant definition with a name and a sort position.
 */
namespace CYRAREL.SELNOVIA.Infrastructure.Models.Database
{
    public class Variants : BaseModel
    {
        public int SortOrder { get; set; }
        public string Name { get; set; } = string.Empty;
    }
}

/*
 * Stored field set definition holding a name and a sort position.
 */
namespace CYRAREL.SELNOVIA.Infrastructure.Models.Database
{
    public class FieldSets : BaseModel
    {
        public string Name { get; set; } = string.Empty;
        public int SortOrder { get; set; }
    }
}

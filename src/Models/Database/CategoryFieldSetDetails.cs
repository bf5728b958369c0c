/*
 * Stored link between a category field set and a field set, with a sort position.
 */
namespace CYRAREL.SELNOVIA.Infrastructure.Models.Database
{
    public class CategoryFieldSetDetails : BaseModel
    {
        public long CategoryFieldSetId { get; set; }
        public long FieldsetId { get; set; }
        public int SortOrder { get; set; }
    }
}

/*
 * Stored link between a category variant and a variant, with a sort position.
 */
namespace CYRAREL.SELNOVIA.Infrastructure.Models.Database
{
    public class CategoryVariantOptions : BaseModel
    {
        public long CategoryVariantId { get; set; }
        public long VariantId { get; set; }
        public int SortOrder { get; set; }
    }
}

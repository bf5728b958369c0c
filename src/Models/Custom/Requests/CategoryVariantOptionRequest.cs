/*
 * Links a category variant to one variant by id, with a sort position and an active flag.
 */
namespace CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Requests
{
    public class CategoryVariantOptionRequest
    {
        public long CategoryVariantId { get; set; }
        public long VariantId { get; set; }
        public int SortOrder { get; set; }
        public bool Status { get; set; }
    }
}

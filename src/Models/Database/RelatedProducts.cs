/*
 * Stored ordered link from a product to another product it is related to.
 */
namespace CYRAREL.SELNOVIA.Infrastructure.Models.Database
{
    public class RelatedProducts : BaseModel
    {
        public long ProductId { get; set; }
        public long RelatedProductId { get; set; }
        public int SortOrder { get; set; }
    }
}

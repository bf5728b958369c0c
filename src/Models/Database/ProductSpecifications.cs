/*
 * Stores one specification value, the text entered for a single field of a field set on a product.
 */
namespace CYRAREL.SELNOVIA.Infrastructure.Models.Database
{
    public class ProductSpecifications : BaseModel
    {
        public long ProductId { get; set; }
        public long FieldSetId { get; set; }
        public long FieldId { get; set; }
        public string FieldValue { get; set; } = string.Empty;
    }
}

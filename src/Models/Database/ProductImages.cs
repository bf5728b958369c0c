/*
 * Stored image entry for a product, holding media info, content type and a sort position.
 */
namespace CYRAREL.SELNOVIA.Infrastructure.Models.Database
{
    public class ProductImages : BaseModel
    {
        public long ProductId { get; set; }
        public string MediaInfo { get; set; }
        public int SortOrder { get; set; }
        /// <summary>
        /// Hides the Status inherited from BaseModel, which has the same type.
        /// </summary>
        public bool Status { get; set; }
        public string ContentType { get; set; }
    }
}

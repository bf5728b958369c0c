/*
 * Database row for a variant option. Options and OptionImages are plain strings, and listings
 * split Options on commas.
 */
namespace CYRAREL.SELNOVIA.Infrastructure.Models.Database
{
    public class VariantOptions : BaseModel
    {
        public long VariantId { get; set; }
        public string Name { get; set; }
        public int SortOrder { get; set; }
        public string Options { get; set; }
        public string OptionImages { get; set; }
    }
}

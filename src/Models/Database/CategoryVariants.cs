/*
 * Stored named variant attached to one category.
 */
namespace CYRAREL.SELNOVIA.Infrastructure.Models.Database
{
    public class CategoryVariants : BaseModel
    {
        public long CategoryId { get; set; }
        public string Name { get; set; }
    }
}

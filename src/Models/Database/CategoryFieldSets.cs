/*
 * Stored named field set attached to one category.
 */
namespace CYRAREL.SELNOVIA.Infrastructure.Models.Database
{
    public class CategoryFieldSets : BaseModel
    {
        public long CategoryId { get; set; }
        public string Name { get; set; }
    }
}

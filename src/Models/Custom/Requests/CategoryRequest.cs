/*
 * Carries a category to save; ParentId places it under another category, and the tests use 0 for a
 * root.
 */
namespace CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Requests
{
    public class CategoryRequest
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public long ParentId { get; set; }
        public string Logo { get; set; }
        public bool Status { get; set; }
    }
}

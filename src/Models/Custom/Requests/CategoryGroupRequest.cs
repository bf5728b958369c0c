/*
 * Carries a category group with its display order and member categories; Details reuses the
 * response detail type, so one shape serves both directions.
 */
namespace CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Requests
{
    public class CategoryGroupRequest
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string Logo { get; set; }
        public int SortOrder { get; set; }
        public bool Status { get; set; }
        public IList<CategoryGroupDetailResponse> Details { get; set; }
    }
}

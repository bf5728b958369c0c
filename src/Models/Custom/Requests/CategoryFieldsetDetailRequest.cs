/*
 * Links a category field set to one field set by id, with a sort position and an active flag.
 */
namespace CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Requests
{
    public class CategoryFieldsetDetailRequest
    {
        public long  CategoryFieldSetId { get; set; }
        public long FieldsetId { get; set; }
        public int SortOrder { get; set; }
        public bool Status { get; set; }
    }
}

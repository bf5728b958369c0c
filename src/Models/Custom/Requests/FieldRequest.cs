/*
 * Carries one field of a field set; listings order fields by ascending SortOrder.
 */
namespace CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Requests
{
    public class FieldRequest
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public int SortOrder { get; set; }
        public bool Status { get; set; }
    }
}

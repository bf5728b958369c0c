/*
 * Carries an estimate from a customer login for one category group, with Status kept as free text.
 */
namespace CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Requests
{
    public class EstimateRequest
    {
        public long Id { get; set; }
        public string LoginId { get; set; }
        public long CategoryGroupId { get; set; }
        public string Description { get; set; }
        public string Status { get; set; }
    }
}

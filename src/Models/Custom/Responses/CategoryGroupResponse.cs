/*
 * Adds RelativeUrl, which keeps the logo path while Logo carries the file contents in Base64.
 */
using CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Requests;

namespace CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Responses
{
    public class CategoryGroupResponse : CategoryGroupRequest
    {
        public string RelativeUrl { get; set; }
    }
}

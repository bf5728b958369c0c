/*
 * Customer details returned with exactly the shape of a signup request.
 */
using CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Requests;

namespace CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Responses
{
    public class CustomerInfoResponse : CustomerSignupRequest
    {
    }
}

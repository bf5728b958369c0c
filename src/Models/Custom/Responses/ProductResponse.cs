/*
 * Product request data as returned, adding its tags as a list and an optional category name.
 */
using CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Requests;
using System.Collections.Generic;

namespace CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Responses
{
    public class ProductResponse : ProductRequest
    {
        public List<string> ProductTags { get; set; }
        public string? Category { get; set; }
    }
}

/*
 * Category variant request data plus the category's name.
 */
namespace CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Responses
{
    public class CategoryVariantResponse : Requests.CategoryVariantRequest
    {
        public string Category { get; set; } = string.Empty;
    }
}

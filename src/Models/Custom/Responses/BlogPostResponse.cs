/*
 * Blog post data as returned, adding a background image URL and the tags as a separate list.
 */
using System.Collections.Generic;
using CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Requests;

namespace CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Responses
{
    public class BlogPostResponse : BlogPostRequest
    {
        public string? BackgroundImageRelativeUrl { get; set; }
        /// <summary>
        /// List counterpart of the inherited Tags string; null until filled.
        /// </summary>
        public List<string> TagsList { get; set; }
    }
}

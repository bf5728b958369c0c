/*
 * Incoming blog post data: title, link, body, category group, tags, publish flag, author, post
 * date, ordering and background image. Tags arrive as one string; BlogPostResponse extends this
 * class and adds a list form.
 */
using System;

namespace CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Requests
{
    public class BlogPostRequest
    {
        public long Id { get; set; }
        public string Title { get; set; }
        public string Link { get; set; }
        public string ContentDetail { get; set; }
        /// <summary>
        /// An int here, while the record ids in these models are long.
        /// </summary>
        public int CategoryGroupId { get; set; }
        public string Tags { get; set; }
        public bool IsPublished { get; set; }
        public string Author { get; set; }
        public bool Status { get; set; }
        public DateTime PostDate { get; set; }
        public int SortOrder { get; set; }
        public string BackgroundImage { get; set; }
    }
}

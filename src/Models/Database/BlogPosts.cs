/*
 * Stored blog post record: title, link, body, category group, tags string, publish flag, author,
 * post date, sort position and background image, plus the base audit fields. Its shape matches
 * BlogPostRequest, apart from the inherited Id and Status.
 */
using System;

namespace CYRAREL.SELNOVIA.Infrastructure.Models.Database
{
    public class BlogPosts : BaseModel
    {
        public string Title { get; set; }
        public string Link { get; set; }
        public string ContentDetail { get; set; }
        public int CategoryGroupId { get; set; }
        public string Tags { get; set; }
        public bool IsPublished { get; set; }
        public string Author { get; set; }
        public DateTime PostDate { get; set; }
        public int SortOrder { get; set; }
        public string BackgroundImage { get; set; }
    }
}

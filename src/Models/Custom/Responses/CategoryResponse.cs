/*
 * Category as returned: the CategoryRequest data plus attached field sets, ordering, the popular,
 * hot and new flags, and absolute and relative URLs. CategoryResponseDetail groups a list of these
 * under one category id.
 */
using System.Collections.Generic;

namespace CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Responses
{
    public class CategoryResponse : Models.Custom.Requests.CategoryRequest
    {
        /// <summary>
        /// Null unless the caller assigns it.
        /// </summary>
        public IList<FieldSetResponse> FieldSets { get; set; }
        public int SortOrder { get; set; }
        public bool IsPopular { get; set; }
        public bool IsHot { get; set; }
        public bool IsNew { get; set; }
        public string Url { get; set; }
        public string RelativeUrl { get; set; }
    }

    /// <summary>
    /// Collects CategoryResponse items under a single CategoryId.
    /// </summary>
    public class CategoryResponseDetail
    {
        public long CategoryId  { get; set; }
        public IList<CategoryResponse> Detail { get; set; }
    }
}

/*
 * Category entry carrying its logo, URL, ordering, parent and level, plus the field sets that
 * belong to it. Although the name ends in Response, it is declared in the Requests namespace. The
 * string members start empty, but FieldSets stays null until a caller assigns it.
 */
using CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Responses;
using System.Collections.Generic;

namespace CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Requests
{
    public class CategoryGroupDetailResponse
    {
        public long CategoryId { get; set; }
        public string Category { get; set; } = string.Empty;
        public string Logo { get; set; } = string.Empty;
        public string RelativeUrl { get; set; } = string.Empty;
        public int SortOrder { get; set; }
        public int Parent { get; set; }
        public int CLevel { get; set; }
        /// <summary>
        /// Not initialised, so code that iterates it must check for null first.
        /// </summary>
        public IList<FieldSetResponse> FieldSets{ get; set; }
    }
}

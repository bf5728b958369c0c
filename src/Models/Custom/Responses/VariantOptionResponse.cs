/*
 * One variant option group as returned: a name, option and option image arrays, a sort position
 * and image files.
 */
using System.Collections.Generic;

namespace CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Responses
{
    public class VariantOptionResponse
    {
        public string Name { get; set; } = string.Empty;
        /// <summary>
        /// Options, OptionImages and Images are all null until assigned.
        /// </summary>
        public string[] Options { get; set; }
        public string[] OptionImages { get; set; }
        public int SortOrder { get; set; }
        public List<FileResponse> Images { get; set; }
    }
}

/*
 * A library record with five parent name slots. Each slot starts as an empty string rather than
 * null, so unused levels can be read without a null check.
 */
using CYRAREL.SELNOVIA.Infrastructure.Models.Database;

namespace CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Responses
{
    public class LibraryResponse : Libraries
    {
        public string Parent1 { get; set; } = string.Empty;
        public string Parent2 { get; set; } = string.Empty;
        public string Parent3 { get; set; } = string.Empty;
        public string Parent4 { get; set; } = string.Empty;
        public string Parent5 { get; set; } = string.Empty;
    }
}

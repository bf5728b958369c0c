/*
 * Describes a variant and its options for PostVariants. The string properties default to empty
 * rather than null.
 */
using CYRAREL.SELNOVIA.Infrastructure.Models.Database;
using System.Collections.Generic;

namespace CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Requests
{
    public class VariantRequest
    {
        public long Id { get; set; }
        public string Name { get; set; } = string.Empty;
        public int SortOrder { get; set; }
        public bool Status { get; set; }

        public List<VariantOptionRequest> Options { get; set; }

    }

    public class VariantOptionRequest
    {
        public long VariantId { get; set; }
        
        public string Name { get; set; } = string.Empty;
        public int SortOrder { get; set; }
        public bool Status { get; set; }

        /// <summary>
        /// Options and OptionImages are each a single string, not a list.
        /// </summary>
        public string Options { get; set; } = string.Empty;

        public string OptionImages { get; set; } = string.Empty;
    }
}

/*
 * A variant as returned: id, name, active flag, sort position and its option groups.
 */
using System.Collections.Generic;

namespace CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Responses
{
    public class VariantResponse
    {
        public long Id { get; set; }
        public string Name { get; set; } = string.Empty;
        public bool Status { get; set; }
        public int SortOrder { get; set; }
        /// <summary>
        /// Null until assigned, so readers should check before iterating.
        /// </summary>
        public List<VariantOptionResponse> Options { get; set; }
    }
}

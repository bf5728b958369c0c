/*
 * Field set as submitted, holding its name, ordering, active flag and the fields it groups.
 */
using System.Collections.Generic;

namespace CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Requests
{
    public class FieldSetRequest
    {
        public long Id { get; set; }
        public string Name { get; set; } = string.Empty;
        public int SortOrder { get; set; }
        public bool Status { get; set; }
        /// <summary>
        /// Null unless the caller supplies a list.
        /// </summary>
        public List<FieldRequest> Fields { get; set; }
    }
}

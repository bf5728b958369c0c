/*
 * Field set as returned: name, active flag, sort position and its fields. Fields starts as null.
 */
using System.Collections.Generic;

namespace CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Responses
{
    public class FieldSetResponse
    {
        public long Id { get; set; }
        public string Name { get; set; } = string.Empty;
        public bool Status { get; set; }
        public int SortOrder { get; set; }
        public List<FieldResponse> Fields { get; set; }
    }
}

/*
 * Database row for a field; FieldSetId ties it to its field set.
 */
namespace CYRAREL.SELNOVIA.Infrastructure.Models.Database
{
    public class Fields : BaseModel
    {
        public long FieldSetId { get; set; }
        public string Name { get; set; }
        public int SortOrder { get; set; }
    }
}

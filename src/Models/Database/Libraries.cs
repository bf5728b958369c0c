/*
 * Database row for a library entry, holding its type and the Id of its parent entry.
 */
using CYRAREL.SELNOVIA.Core.Common;

namespace CYRAREL.SELNOVIA.Infrastructure.Models.Database
{
    public class Libraries : BaseModel
    {
        public LibraryTypes LibraryType { get; set; }
        public string Name { get; set; }
        public long ParentId { get; set; }
    }
}

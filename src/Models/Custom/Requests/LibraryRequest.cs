/*
 * Carries one library entry; ParentId links it to another entry, and the chain of parents comes
 * back as ancestors in listings.
 */
using CYRAREL.SELNOVIA.Core.Common;

namespace CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Requests
{
    public class LibraryRequest
    {
        public long Id { get; set; }
        public LibraryTypes LibraryType { get; set; }
        public string Name { get; set; }
        public long ParentId { get; set; }
        public bool Status { get; set; }
    }
}

/*
 * Carries one contact of the entity named by EntityId; a zero Id creates a contact and a nonzero
 * Id updates it.
 */
namespace CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Requests
{
    public class ContactRequest
    {
        public long Id { get; set; }
        public long EntityId { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public bool Status { get; set; }
    }
}

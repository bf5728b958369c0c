/*
 * An appointment record that also carries the physician's and patient's display names alongside
 * their ids.
 */
using CYRAREL.SELNOVIA.Infrastructure.Models.Database;

namespace CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Responses
{
    public class AppointmentResponse : Appointments
    {
        public string PhysicianName { get; set; }
        public string PatientName { get; set; }
    }
}

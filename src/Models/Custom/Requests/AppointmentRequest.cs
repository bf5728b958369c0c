/*
 * Incoming appointment data naming a physician and a patient by id, a time, instructions and a
 * status string.
 */
using System;

namespace CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Requests
{
    public class AppointmentRequest
    {
        public long Id { get; set; }
        public long PhysicianId { get; set; }
        public long PatientId { get; set; }
        /// <summary>
        /// Its counterpart on the Appointments entity is named AppointmentAt, so copying between
        /// the two needs this field mapped by hand.
        /// </summary>
        public DateTime AppointmentTime { get; set; }
        public string Instructions { get; set; }
        public string Status { get; set; }
    }
}

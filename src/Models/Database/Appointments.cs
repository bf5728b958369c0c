/*
 * Stored appointment linking a physician and a patient, with a time, instructions and a status.
 */
using System;

namespace CYRAREL.SELNOVIA.Infrastructure.Models.Database
{
    public class Appointments : BaseModel
    {
        public long PhysicianId { get; set; }
        public long PatientId { get; set; }
        public DateTime AppointmentAt { get; set; }
        public string Instructions { get; set; }
        /// <summary>
        /// A string that hides the bool Status inherited from BaseModel.
        /// </summary>
        public string Status { get; set; }
    }
}

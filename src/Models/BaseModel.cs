/*
 * Abstract base for the database entities below, giving each a long Id, an active flag and audit
 * fields for who changed the record and when.
 */
using System;

namespace CYRAREL.SELNOVIA.Infrastructure.Models
{
    public abstract class BaseModel
    {
        public long Id { get; set; }
        public bool Status { get; set; }
        public string? CreatedBy { get; set; } = "TODO";
        /// <summary>
        /// Both timestamps are set from local DateTime.Now when the object is constructed, so they
        /// hold a value even when the caller never sets them.
        /// </summary>
        public DateTime CreatedOn { get; set; } = DateTime.Now;
        public string? ModifiedBy { get; set; } = "TODO";
        public DateTime ModifiedOn { get; set; } = DateTime.Now;
    }
}

/*
 * Estimate as returned, adding the category group's name and relative URL and a creation time.
 */
using System;

namespace CYRAREL.SELNOVIA.Infrastructure.Models.Custom.Responses
{
    public class EstimateResponse : Models.Custom.Requests.EstimateRequest
    {
        public string CategoryGroupName { get; set; } = string.Empty;
        public string CategoryGroupRelativeUrl { get; set; } = string.Empty;
        /// <summary>
        /// No initializer, so this reads DateTime.MinValue until it is assigned.
        /// </summary>
        public DateTime CreatedOn { get; set; }
    }
}

using System;

namespace Models.Workflow.AdministrativeRequests.Dto
{
    /// <summary>
    /// One day of an overtime request that covers a range of days.
    /// </summary>
    public class OverTimeRequestDetailsDto
    {
        public long OverTimeRequestId { get; set; }
        public DateTime RequestDetailDate { get; set; }
    }
}

/*
 * One dated detail row of an overtime request, linked by long OverTimeRequestId.
 */
using System;

namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class OverTimeRequestDetails
    {
        public int OverTimeRequestDetailCode { get; set; }
        public long OverTimeRequestId { get; set; }
        public DateTime RequestDetailDate { get; set; }
    }
}

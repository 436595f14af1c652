using Logging;
using System.Collections.Generic;

namespace Models.Workflow.AttendanceRequests.Dto
{
    /// <summary>
    /// What saving one vacation part gives: its unit and the audit rows of the save.
    /// </summary>
    public class CombinedVacationRequestIdAndAuditDto
    {
        public long UnitNumber { get; set; }
        public List<AuditDataModel> AuditDataModel { get; set; }
    }
}

using System;

namespace Models.Workflow.AdministrativeRequests.Dto
{
    /// <summary>
    /// A row of an uploaded overtime sheet that could not be saved, and why.
    /// </summary>
    public class OverTimeRequestEmployeeErrorDto
    {
        public string EmployeeId { get; set; }
        public DateTime RequestDate { get; set; }
        public double MinutesCount { get; set; }
        public string ErrorMsg { get; set; }
    }
}

using System;

namespace Models.Workflow.AdministrativeRequests.Dto
{
    /// <summary>
    /// A disclaimer request to open for a request (its code): the employee, when, and the
    /// disclaimer's track.
    /// </summary>
    public class DisclaimerRequestDto
    {
        public int RequestCode { get; set; }
        public DateTime CreationDate { get; set; }
        public int DisclaimerTrackCode { get; set; }
        public int EmployeeCode { get; set; }
    }
}

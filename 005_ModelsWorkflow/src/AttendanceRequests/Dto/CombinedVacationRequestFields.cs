/*
 * Lists the values a vacation request message template is filled from, every one a string, so
 * dates and the day count arrive already formatted. Type names come in a plain and an Ar form,
 * each a single string, unlike the name lists on CombinedVacationRequestDto, so any list must be
 * joined before it is set.
 */
namespace Models.Workflow.AttendanceRequests.Dto
{
    /// <summary>
    /// The fields that the vacation request e-mail and notification templates render.
    /// </summary>
    public class CombinedVacationRequestFields
    {
        public string EmployeeName { get; set; }
        public string EmployeeNameAr { get; set; }
        public string DepartmentName { get; set; }
        public string DepartmentNameAr { get; set; }
        public string SectionName { get; set; }
        public string SectionNameAr { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public string DaysCount { get; set; }
        public string VacationTypes { get; set; }
        public string VacationTypesAr { get; set; }
        public string SignatoryName { get; set; }
        public string SignatoryNameAr { get; set; }
        public string SignatureLink { get; set; }
    }
}

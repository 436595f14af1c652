using SharedKernel.Global.Dto;

namespace Models.Workflow.AttendanceRequests.Dto
{
    /// <summary>
    /// Search of position tasks: field filters, the quick search and the page.
    /// </summary>
    public class PositionTaskSerchDto : QuickSearchDto
    {
        public string SrchDepartment { get; set; }
        public string SrchPosition { get; set; }
        public string SrchArabicName { get; set; }
        public string SrchName { get; set; }
        public string TaskCode { get; set; }
    }
}

/*
 * Holds one task of a position within a department, with English and Arabic task names.
 */
namespace Models.Workflow.AttendanceRequests.Dto
{
    public class PositionTasksDto
    {
        public int PositionTasksCode { get; set; }
        public string DepartmentCode { get; set; }
        public string positionCode { get; set; }
        public string TaskCode { get; set; }
        public string TaskName { get; set; }
        public string TaskArabicName { get; set; }
    }
}

/*
 * Lists one task, with a string code and English and Arabic names, for a position within a
 * department; both links are string codes with matching navigations.
 */
namespace DAL.Workflow.Entities.AttendanceRequests
{
    public class PositionTasks
    {
        public int PositionTasksCode { get; set; }
        public string DepartmentCode { get; set; }
        public string positionCode { get; set; }
        public string TaskCode { get; set; }
        public string TaskName { get; set; }
        public string TaskArabicName { get; set; }
        public Department DepartmentCodeNavigation { get; set; }
        public Position positionCodeNavigation { get; set; }
    }
}

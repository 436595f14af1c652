/*
 * Declares Department, with a string code, English and Arabic names, and an optional int manager
 * code.
 */
namespace DAL.Workflow.Entities
{
    public class Department
    {
        public string DepartmentCode { get; set; }
        public string Name { get; set; }
        public string ArabicName { get; set; }
        public int? ManagerCode { get; set; }
    }
}

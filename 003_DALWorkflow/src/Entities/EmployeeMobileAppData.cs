/*
 * Declares EmployeeMobileAppData, an entity that carries only its int key.
 */
namespace DAL.Workflow.Entities
{
    public class EmployeeMobileAppData
    {
        public int EmployeeMobileAppDataCode { get; set; }
    }
}

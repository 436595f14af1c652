/*
 * Declares NewEmployeesRequestStatus, an entity that carries only its int key.
 */
namespace DAL.Workflow.Entities.General
{
    public class NewEmployeesRequestStatus
    {
        public int NewEmployeesRequestStatusCode { get; set; }
    }
}

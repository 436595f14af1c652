/*
 * Declares FingerAreaEmployee, an entity that carries only its int key.
 */
namespace DAL.Workflow.Entities.General
{
    public class FingerAreaEmployee
    {
        public int FingerAreaEmployeeCode { get; set; }
    }
}

/*
 * Declares WF_EmployeesExperiences, an entity that carries only its int key.
 */
namespace DAL.Workflow.Entities.RecruitRequests
{
    public class WF_EmployeesExperiences
    {
        public int EmployeesExperienceCode { get; set; }
    }
}

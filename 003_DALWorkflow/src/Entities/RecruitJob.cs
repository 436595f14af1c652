/*
 * Declares RecruitJob, an entity that carries only its int key.
 */
namespace DAL.Workflow.Entities
{
    public class RecruitJob
    {
        public int RecruitJobCode { get; set; }
    }
}

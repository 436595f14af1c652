/*
 * Entity whose only member is its integer key, JobTypeCode.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class Rec_JobType
    {
        public int JobTypeCode { get; set; }
    }
}

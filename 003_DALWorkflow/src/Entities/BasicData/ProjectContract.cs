/*
 * Entity whose only member is its integer key, ProjectContractCode.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class ProjectContract
    {
        public int ProjectContractCode { get; set; }
    }
}

/*
 * Entity whose only member is its integer key, EmploymentStatusCode.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class EmploymentStatu
    {
        public int EmploymentStatusCode { get; set; }
    }
}

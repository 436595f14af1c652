/*
 * Entity whose only member is its integer key, ReplacementEmployeeCode.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class ReplacementEmployee
    {
        public int ReplacementEmployeeCode { get; set; }
    }
}

/*
 * Entity whose only member is its integer key, FoundationCode.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class Foundation
    {
        public int FoundationCode { get; set; }
    }
}

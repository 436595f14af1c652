/*
 * Entity whose only member is its integer key, FactorTypeCode.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class FactorType
    {
        public int FactorTypeCode { get; set; }
    }
}

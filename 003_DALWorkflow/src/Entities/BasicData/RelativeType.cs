/*
 * Entity whose only member is its integer key, RelativeTypeCode.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class RelativeType
    {
        public int RelativeTypeCode { get; set; }
    }
}

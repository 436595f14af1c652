/*
 * Entity whose only member is its integer key, PrefixTypeCode.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class PrefixTypes
    {
        public int PrefixTypeCode { get; set; }
    }
}

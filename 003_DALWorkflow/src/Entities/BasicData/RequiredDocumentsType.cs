/*
 * Entity whose only member is its integer key, RequiredDocumentsTypeCode.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class RequiredDocumentsType
    {
        public int RequiredDocumentsTypeCode { get; set; }
    }
}

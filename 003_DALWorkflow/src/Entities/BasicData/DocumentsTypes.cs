/*
 * A document type with flags for showing and requiring it in new-hire requests, plus a
 * CreateModify audit value.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class DocumentsTypes
    {
        public int DocumentTypeCode { get; set; }
        public bool ShowInNewHireRequest { get; set; }
        public bool MandatoryInNewHireRequest { get; set; }
        public CreateModify Audit { get; set; }
    }
}

namespace DAL.Workflow.Entities.BasicData
{
    public class DocumentsTypes
    {
        public int DocumentTypeCode { get; set; }
    }
}

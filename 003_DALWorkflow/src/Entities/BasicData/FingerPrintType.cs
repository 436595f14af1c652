namespace DAL.Workflow.Entities.BasicData
{
    public class FingerPrintType
    {
        public int FingerPrintTypeCode { get; set; }
    }
}

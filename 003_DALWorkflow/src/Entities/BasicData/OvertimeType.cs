namespace DAL.Workflow.Entities.BasicData
{
    public class OvertimeType
    {
        public int OvertimeTypeCode { get; set; }
        public double? Factor { get; set; }
    }
}

namespace DAL.Workflow.Entities.BasicData
{
    public class ResidenceType
    {
        public int ResidenceTypeCode { get; set; }
    }
}

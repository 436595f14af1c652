namespace DAL.Workflow.Entities
{
    public class GeneralTypes
    {
        public byte GeneralTypeCode { get; set; }
    }
}

namespace DAL.Workflow.Entities.BasicData
{
    public class TypeResidencyFee
    {
        public int TypeResidencyFeeCode { get; set; }
    }
}

namespace DAL.Workflow.Entities.BasicData
{
    public class GeneralRequestTypeCategory
    {
        public int GeneralRequestTypeCategoryCode { get; set; }
    }
}

/*
 * Category keyed by an integer code and carrying a CreateModify audit value.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class GeneralRequestTypeCategory
    {
        public int GeneralRequestTypeCategoryCode { get; set; }
        public CreateModify Audit { get; set; }
    }
}

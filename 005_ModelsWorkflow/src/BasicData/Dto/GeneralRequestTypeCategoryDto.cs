namespace Models.Workflow.BasicData.Dto
{
    /// <summary>
    /// A general request type category.
    /// </summary>
    public class GeneralRequestTypeCategoryDto
    {
    }
}

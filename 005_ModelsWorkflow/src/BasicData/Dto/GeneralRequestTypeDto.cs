namespace Models.Workflow.BasicData.Dto
{
    /// <summary>
    /// A general request type.
    /// </summary>
    public class GeneralRequestTypeDto
    {
    }
}

namespace Models.Workflow.BasicData.Dto
{
    /// <summary>
    /// A letter type.
    /// </summary>
    public class letterTypeDto
    {
    }
}

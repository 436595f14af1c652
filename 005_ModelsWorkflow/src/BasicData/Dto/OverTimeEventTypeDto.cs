namespace Models.Workflow.BasicData.Dto
{
    /// <summary>
    /// An overtime event type.
    /// </summary>
    public class OverTimeEventTypeDto
    {
    }
}

namespace Models.Workflow.BasicData.Dto
{
    /// <summary>
    /// A disclaimer condition.
    /// </summary>
    public class DisclaimerConditionDto
    {
    }
}

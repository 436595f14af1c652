namespace Models.Workflow.BasicData.Dto
{
    /// <summary>
    /// A direction.
    /// </summary>
    public class DirectionDto
    {
    }
}

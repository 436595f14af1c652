namespace Models.Workflow.BasicData.Dto
{
    /// <summary>
    /// A direction as it is saved.
    /// </summary>
    public class DirectionOutPutDto
    {
    }
}

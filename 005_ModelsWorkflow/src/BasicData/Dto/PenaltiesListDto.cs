namespace Models.Workflow.BasicData.Dto
{
    /// <summary>
    /// A penalty of the penalties list.
    /// </summary>
    public class PenaltiesListDto
    {
    }
}

namespace Models.Workflow.BasicData.Dto
{
    /// <summary>
    /// A penalty row of the search grid.
    /// </summary>
    public class PenaltiesLisGridtDto
    {
    }
}

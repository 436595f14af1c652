namespace Models.Workflow.BasicData.Dto
{
    /// <summary>
    /// A penalty type with its penalties.
    /// </summary>
    public class PenaltiesAllDto
    {
    }
}

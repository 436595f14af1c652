namespace Models.Workflow.BasicData.Dto
{
    /// <summary>
    /// A letter authority.
    /// </summary>
    public class LetterAuthorityDto
    {
    }
}

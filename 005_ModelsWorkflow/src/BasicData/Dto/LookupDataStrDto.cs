namespace Models.Workflow.BasicData.Dto
{
    /// <summary>
    /// A lookup pair whose code is a string.
    /// </summary>
    public class LookupDataStrDto
    {
    }
}

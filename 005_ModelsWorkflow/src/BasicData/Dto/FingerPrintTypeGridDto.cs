namespace Models.Workflow.BasicData.Dto
{
    /// <summary>
    /// A fingerprint type row of the search grid.
    /// </summary>
    public class FingerPrintTypeGridDto
    {
    }
}

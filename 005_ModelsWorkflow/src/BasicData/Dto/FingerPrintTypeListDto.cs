namespace Models.Workflow.BasicData.Dto
{
    /// <summary>
    /// A fingerprint type in a list.
    /// </summary>
    public class FingerPrintTypeListDto
    {
    }
}

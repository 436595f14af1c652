namespace Models.Workflow.BasicData.Dto
{
    /// <summary>
    /// A fingerprint type.
    /// </summary>
    public class FingerPrintTypeDto
    {
    }
}

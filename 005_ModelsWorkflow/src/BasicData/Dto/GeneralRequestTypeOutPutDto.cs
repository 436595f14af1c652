namespace Models.Workflow.BasicData.Dto
{
    /// <summary>
    /// A general request type with its track.
    /// </summary>
    public class GeneralRequestTypeOutPutDto
    {
    }
}

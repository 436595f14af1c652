namespace Models.Workflow
{
    /// <summary>
    /// The back-to-work detail of a request.
    /// </summary>
    public class BackToWorkRequestDto
    {
        public int MasterRequestCode { get; set; }
    }
}

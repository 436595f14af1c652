namespace Models.Workflow.RecruitRequests.Dto
{
    /// <summary>
    /// The new job detail of a request.
    /// </summary>
    public class NewJobRequestDto
    {
        public int MasterRequestCode { get; set; }
    }
}

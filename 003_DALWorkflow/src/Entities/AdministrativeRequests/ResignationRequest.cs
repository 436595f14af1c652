namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class ResignationRequest
    {
        public int ResignationRequestCode { get; set; }

        /// <summary>
        /// True for a request raised from a follow-up request; WorkflowContext's query filter hides those rows.
        /// </summary>
        public bool FromFollowRequest { get; set; }
    }
}

namespace Models.Workflow.RecruitRequests.Dto
{
    /// <summary>
    /// A condition of a new job: chosen for the request (IsSelected) or one of the others to choose from.
    /// </summary>
    public class NewJobRequestConditionDto
    {
        public bool IsSelected { get; set; }
        public int MasterRequestCode { get; set; }
        public int ConditionCode { get; set; }
        public string ConditionName { get; set; }
        public int ConditionCategoryCode { get; set; }
        public string ConditionCategoryName { get; set; }
    }
}

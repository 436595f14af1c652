namespace Models.Workflow
{
    /// <summary>
    /// The approval track a user follows for a request type, with the names shown for them.
    /// </summary>
    public class WfEmployeeTrackDto
    {
        public int? EmployeeTrackId { get; set; }
        public int? UserId { get; set; }
        public string UserName { get; set; }
        public int RequestTypeId { get; set; }
        public string RequestTypeName { get; set; }
        public int? TrackId { get; set; }
        public string TrackName { get; set; }
        /// <summary>The user's security group, for the form to preselect; not stored on the track.</summary>
        public int? GroupId { get; set; }
        public bool IsOverloadBudget { get; set; }
    }
}

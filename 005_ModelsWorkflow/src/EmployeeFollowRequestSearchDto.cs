namespace Models.Workflow
{
    /// <summary>
    /// The employee and follow request whose settlement is searched.
    /// </summary>
    public class EmployeeFollowRequestSearchDto
    {
        public int EmployeeCode { get; set; }
        public int FollowRequestCode { get; set; }
    }
}

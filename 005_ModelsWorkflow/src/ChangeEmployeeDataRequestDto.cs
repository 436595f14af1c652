namespace Models.Workflow
{
    /// <summary>
    /// The employee data change detail of a request.
    /// </summary>
    public class ChangeEmployeeDataRequestDto
    {
        public int MasterRequestCode { get; set; }
    }
}

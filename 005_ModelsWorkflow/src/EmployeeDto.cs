namespace Models.Workflow
{
    /// <summary>
    /// An employee as a request's approver or addressee: the user who signs, whether that user is
    /// active, and where mail and messages go.
    /// </summary>
    public class EmployeeDto
    {
        public int UserId { get; set; }
        public int EmployeeCode { get; set; }
        public byte Active { get; set; }
        public string English_Name { get; set; }
        public string Arabic_Name { get; set; }
        public string EMail { get; set; }
        public string Mobile { get; set; }
    }
}

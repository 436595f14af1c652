namespace DAL.Workflow.Entities
{
    public class SecurityUserEmployee
    {
        public int SecurityUserEmployeeCode { get; set; }
    }
}

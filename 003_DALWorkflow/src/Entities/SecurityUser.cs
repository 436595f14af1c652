namespace DAL.Workflow.Entities
{
    public class SecurityUser
    {
        public int SecurityUserCode { get; set; }
    }
}

namespace DAL.Workflow.Entities
{
    public class MobileToken
    {
        public int MobileTokenCode { get; set; }
    }
}

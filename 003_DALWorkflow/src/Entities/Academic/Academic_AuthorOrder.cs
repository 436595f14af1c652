namespace DAL.Workflow.Entities.Academic
{
    public class Academic_AuthorOrder
    {
        public int AuthorOrderCode { get; set; }
    }
}

/*
 * Lookup row: integer AuthorOrderCode with English Name and Arabic_Name.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_AuthorOrder
    {
        public int AuthorOrderCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}

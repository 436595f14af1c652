/*
 * Entity holding only its integer PartenerCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_Partener
    {
        public int PartenerCode { get; set; }
    }
}

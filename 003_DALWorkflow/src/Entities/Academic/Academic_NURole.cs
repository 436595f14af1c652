/*
 * Entity holding only its integer NURoleCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_NURole
    {
        public int NURoleCode { get; set; }
    }
}

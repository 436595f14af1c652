/*
 * Entity holding only its integer ProgramTitleTypeCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_ProgramTitleType
    {
        public int ProgramTitleTypeCode { get; set; }
    }
}

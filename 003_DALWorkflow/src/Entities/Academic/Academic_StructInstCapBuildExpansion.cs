/*
 * Entity holding only its integer StructInstCapBuildExpansionCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_StructInstCapBuildExpansion
    {
        public int StructInstCapBuildExpansionCode { get; set; }
    }
}

/*
 * Entity whose only member is its integer key, SecurityUserSectionCode.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class SecurityUserSection
    {
        public int SecurityUserSectionCode { get; set; }
    }
}

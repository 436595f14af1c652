/*
 * Entity whose only member is its integer key, ClassTypeCode.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class ClassType
    {
        public int ClassTypeCode { get; set; }
    }
}

/*
 * Entity whose only member is its integer key, DirectionCode.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class Direction
    {
        public int DirectionCode { get; set; }
    }
}

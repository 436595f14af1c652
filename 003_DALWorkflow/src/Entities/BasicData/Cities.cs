/*
 * Entity whose only member is its integer key, CityCode.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class Cities
    {
        public int CityCode { get; set; }
    }
}

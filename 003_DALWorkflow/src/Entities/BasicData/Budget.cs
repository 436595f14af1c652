/*
 * Pairs a section code with a position code, both held as strings.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class Budget
    {
        public string SectionCode { get; set; }
        public string PositionCode { get; set; }
    }
}

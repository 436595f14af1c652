/*
 * Penalty with a short code and English and Arabic names.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class PenaltiesList
    {
        public short PenaltyCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}

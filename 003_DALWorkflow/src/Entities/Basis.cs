/*
 * Declares Basis, keyed by BandCode, with English and Arabic names and an OutofTotal flag.
 */
namespace DAL.Workflow.Entities
{
    public class Basis
    {
        public int BandCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool OutofTotal { get; set; }
    }
}

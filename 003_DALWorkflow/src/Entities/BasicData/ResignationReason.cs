/*
 * Resignation reason with an integer key and English and Arabic names.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class ResignationReason
    {
        public int ResignationReasonCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}

/*
 * Nationality with a short key, English and Arabic names, and an optional nationality-type code.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class Nationality
    {
        public short NationalityCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int? NationalityTypeCode { get; set; }
    }
}

/*
 * Letter type with an integer key and English and Arabic names.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class LetterType
    {
        public int letterTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}

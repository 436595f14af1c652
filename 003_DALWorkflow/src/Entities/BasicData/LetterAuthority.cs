/*
 * Letter authority with an integer key and English and Arabic names.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class LetterAuthority
    {
        public int LetterAuthorityCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}

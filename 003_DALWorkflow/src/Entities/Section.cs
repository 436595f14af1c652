/*
 * A section, keyed by a string SectionCode, with English and Arabic names and an optional
 * ManagerCode.
 */
namespace DAL.Workflow.Entities
{
    public class Section
    {
        public string SectionCode { get; set; }
        public string Name { get; set; }
        public string ArabicName { get; set; }
        public int? ManagerCode { get; set; }
    }
}

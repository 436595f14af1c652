/*
 * Declares Division, with a string code, an optional int manager code, and English and Arabic
 * names.
 */
namespace DAL.Workflow.Entities
{
    public class Division
    {
        public string DivisionCode { get; set; }
        public int? ManagerCode { get; set; }
        public string Name { get; set; }
        public string ArabicName { get; set; }
    }
}

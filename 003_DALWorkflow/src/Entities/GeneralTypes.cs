/*
 * Declares a general type lookup with a byte code and English and Arabic names.
 */
namespace DAL.Workflow.Entities
{
    public class GeneralTypes
    {
        public byte GeneralTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}

/*
 * Declares CostCenter, with a string code and English and Arabic names.
 */
namespace DAL.Workflow.Entities
{
    public class CostCenter
    {
        public string CostCenterCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}

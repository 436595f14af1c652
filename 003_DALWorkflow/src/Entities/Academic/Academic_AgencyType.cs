/*
 * Lookup row: integer AgencyTypeCode with Name and Arabic_Name.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_AgencyType
    {
        public int AgencyTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}

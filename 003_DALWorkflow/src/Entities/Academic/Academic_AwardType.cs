/*
 * Lookup row: integer AwardTypeCode with Name and Arabic_Name.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_AwardType
    {
        public int AwardTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}

/*
 * Lookup row: integer ActivityTypeCode with English Name and Arabic_Name.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_ActivityType
    {
        public int ActivityTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}

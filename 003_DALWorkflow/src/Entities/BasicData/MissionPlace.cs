/*
 * A named mission place that may be tied to a time-permission code and a vacation code. Both are
 * nullable, so a place can have either, both or neither.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class MissionPlace
    {
        public int MissionPlaceCode { get; set; }
        public int? TimePermissionCode { get; set; }
        public byte? VacationCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}

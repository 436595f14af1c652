namespace DAL.Workflow.Entities.BasicData
{
    public class MissionPlace
    {
        public int MissionPlaceCode { get; set; }
        public int? TimePermissionCode { get; set; }
    }
}

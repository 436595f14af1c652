namespace DAL.Workflow.Entities.BasicData
{
    /// <summary>
    /// One row per mission place and level: the payroll sync reads WF_MissionPlaceLevel by both.
    /// </summary>
    public class MissionPlaceLevel
    {
        public int MissionPlaceCode { get; set; }
        public int LevelCode { get; set; }
    }
}

namespace DAL.Workflow.Entities.BasicData
{
    public class Levels
    {
        public int LevelCode { get; set; }
    }
}

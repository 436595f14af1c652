/*
 * Level with an integer key and English and Arabic names.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class Levels
    {
        public int LevelCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}

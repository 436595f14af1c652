namespace DAL.Workflow.Entities.BasicData
{
    public class LetterType
    {
        public int letterTypeCode { get; set; }
    }
}

namespace DAL.Workflow.Entities.BasicData
{
    public class LetterAuthority
    {
        public int LetterAuthorityCode { get; set; }
    }
}

/*
 * Entity whose only member is its integer key, LetterAuthenticationCode.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class LetterAuthentication
    {
        public int LetterAuthenticationCode { get; set; }
    }
}

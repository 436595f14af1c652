/*
 * Introduction letter request keyed by master request, with required letter type and authority
 * codes and their BasicData navigations.
 */
using DAL.Workflow.Entities.BasicData;
namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class IntroductionletterRequest
    {
        public int MasterRequestCode { get; set; }
        public int letterTypeCode { get; set; }
        public LetterType letterTypeCodeNavigation { get; set; }
        public int AuthorityCode { get; set; }
        public LetterAuthority AuthorityCodeNavigation { get; set; }
    }
}

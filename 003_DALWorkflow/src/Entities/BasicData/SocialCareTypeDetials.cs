/*
 * Entity whose only member is its integer key, SocialCareTypeDetialCode.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class SocialCareTypeDetials
    {
        public int SocialCareTypeDetialCode { get; set; }
    }
}

/*
 * Entity whose only member is its integer key, SocialCareTypeCode.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class SocialCareType
    {
        public int SocialCareTypeCode { get; set; }
    }
}

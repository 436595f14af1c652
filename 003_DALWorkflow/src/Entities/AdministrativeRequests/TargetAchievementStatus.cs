/*
 * Entity whose only member is its integer key, TargetAchievementStatusCode.
 */
namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class TargetAchievementStatus
    {
        public int TargetAchievementStatusCode { get; set; }
    }
}

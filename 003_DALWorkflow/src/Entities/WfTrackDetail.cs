/*
 * One step of a track: its number, user type and user, and whether it may be skipped or only
 * recommends. StepNumber and IsRecommandOnly also appear on WfMasterRequestsSignature.
 */
namespace DAL.Workflow.Entities
{
    public class WfTrackDetail
    {
        public int TrackDetailCode { get; set; }
        public int TrackId { get; set; }
        public int StepNumber { get; set; }
        public int UserTypeId { get; set; }
        public int UserId { get; set; }
        public bool Skippable { get; set; }
        public bool IsRecommandOnly { get; set; }
    }
}

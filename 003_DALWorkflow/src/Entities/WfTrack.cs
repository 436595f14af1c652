using System.Collections.Generic;

namespace DAL.Workflow.Entities
{
    public class WfTrack
    {
        public int TrackId { get; set; }
        public bool IsOrdered { get; set; }
        public bool AutoApproveSigSequence { get; set; }
        public bool IgnoreDuplicateUser { get; set; }
        public ICollection<WfTrackDetail> WfTrackDetails { get; set; }
        public bool IsOverloadBudget { get; set; }
        public string SendEmailBeforTrackToUserTypes { get; set; }
        public int? EmailUserTypeBeforTrackTemplateCode { get; set; }
    }
}

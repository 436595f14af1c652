/*
 * An approval track. It has flags for ordered steps, automatic approval of the signature sequence,
 * and ignoring duplicate users. It also has English and Arabic names, an optional request type and
 * location, and e-mail settings for before and after the track. Its steps are the WfTrackDetails
 * rows.
 */
using DAL.Workflow.Entities.BasicData;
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
        public string TrackName { get; set; }
        public string TrackNameEn { get; set; }
        public bool IsOverloadBudget { get; set; }
        public int? RequestTypeId { get; set; }
        public WfRequestType RequestType { get; set; }
        public byte? LocationCode { get; set; }
        /// <summary>
        /// The user-type lists are each held as one string, and every template code is a nullable
        /// int.
        /// </summary>
        public string SendEmailBeforTrackToUserTypes { get; set; }
        public int? EmailUserTypeBeforTrackTemplateCode { get; set; }
        public string SendEmailAfterTrackToUserTypes { get; set; }
        public bool SkippSendEmailAfterTrack { get; set; }
        public int? EmailUserTypeAfterTrackTemplateCode { get; set; }
        public int? EmailUserTypeRefusedAfterTrackTemplateCode { get; set; }
    }
}

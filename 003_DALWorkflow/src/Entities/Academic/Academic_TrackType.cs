/*
 * Entity holding only its integer TrackTypeCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_TrackType
    {
        public int TrackTypeCode { get; set; }
    }
}

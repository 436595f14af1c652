/*
 * An entity carrying only the integer TrackMaxDaysDetailCode, with no other properties.
 */
namespace DAL.Workflow.Entities
{
    public class WFTrackMaxDaysDetail
    {
        public int TrackMaxDaysDetailCode { get; set; }
    }
}

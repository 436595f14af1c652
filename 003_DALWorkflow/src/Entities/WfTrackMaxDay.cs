/*
 * An entity carrying only the integer TrackMaxDayCode, with no other properties.
 */
namespace DAL.Workflow.Entities
{
    public class WfTrackMaxDay
    {
        public int TrackMaxDayCode { get; set; }
    }
}

/*
 * An entity carrying only the integer TrackLevelCode, with no other properties.
 */
namespace DAL.Workflow.Entities
{
    public class WfTrackLevel
    {
        public int TrackLevelCode { get; set; }
    }
}

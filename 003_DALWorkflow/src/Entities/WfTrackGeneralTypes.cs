/*
 * An entity carrying only the integer TrackGeneralTypeCode, with no other properties.
 */
namespace DAL.Workflow.Entities
{
    public class WfTrackGeneralTypes
    {
        public int TrackGeneralTypeCode { get; set; }
    }
}

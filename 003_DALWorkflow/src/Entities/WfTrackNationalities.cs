/*
 * An entity carrying only the integer TrackNationalityCode, with no other properties.
 */
namespace DAL.Workflow.Entities
{
    public class WfTrackNationalities
    {
        public int TrackNationalityCode { get; set; }
    }
}

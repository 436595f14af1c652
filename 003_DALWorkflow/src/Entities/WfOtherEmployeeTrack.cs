/*
 * Assigns a track to one employee for a request type, with an extra TypeCode; every field is
 * required.
 */
namespace DAL.Workflow.Entities
{
    public class WfOtherEmployeeTrack
    {
        public int OtherEmployeeTrackCode { get; set; }
        public int EmployeeCode { get; set; }
        public int RequestTypeId { get; set; }
        public int TypeCode { get; set; }
        public int TrackId { get; set; }
    }
}

using System.Collections.Generic;

namespace Models.Workflow
{
    /// <summary>
    /// What the user-track form needs: the security groups, the store request tracks and the track
    /// being edited or a new one.
    /// </summary>
    public class CustomUserTrackRequestGetSaveDto
    {
        public List<SecurityGroupDto> Groups { get; set; }
        public List<WfTrackDto> StoreTrackRequest { get; set; }
        public WfEmployeeTrackDto UserTrack { get; set; }
    }
}

/*
 * Gives two fixed English messages about approval tracks as read-only static properties.
 */
namespace Models.Workflow.BasicData.Resource
{
    /// <summary>
    /// Messages about approval tracks.
    /// </summary>
    public static class TrackRes
    {
        public static string UserHaveStoreRequestTrack => "The user already has a store request track.";
        /// <summary>
        /// One message covers both a missing user and a missing track.
        /// </summary>
        public static string MsgTrackLocationUserNotExist => "The user or the track does not exist at this location.";
    }
}

namespace Models.Workflow
{
    /// <summary>
    /// An approval track, with its Arabic and English names.
    /// </summary>
    public class WfTrackDto
    {
        public int TrackId { get; set; }
        public string TrackName { get; set; }
        public string TrackNameEn { get; set; }
        public bool IsOrdered { get; set; }
    }
}

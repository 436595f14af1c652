namespace DAL.Workflow.Entities.BasicData
{
    /// <summary>
    /// Permission requests find their kind by ComeLateOrOutEarly, which is its key.
    /// </summary>
    public class TimePermissionsKind
    {
        public int ComeLateOrOutEarly { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}

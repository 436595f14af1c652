namespace DAL.Workflow.Entities.BasicData
{
    public class SecurityUserLocation
    {
        public int SecurityUserLocationCode { get; set; }
    }
}

/*
 * Assigns a byte location code to a security user under its own key, with a navigation to that
 * user.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class SecurityUserLocation
    {
        public int SecurityUserLocationCode { get; set; }
        public int SecurityUserCode { get; set; }
        public byte LocationCode { get; set; }
        public SecurityUser SecurityUserCodeNavigation { get; set; }
    }
}

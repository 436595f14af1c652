/*
 * Declares WifiNetwork, an entity that carries only its int WifiNetworkCode key.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class WifiNetwork
    {
        public int WifiNetworkCode { get; set; }
    }
}

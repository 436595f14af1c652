/*
 * Declares Location with a byte code and a single Name.
 */
namespace DAL.Workflow.Entities
{
    public class Location
    {
        public byte LocationCode { get; set; }
        public string Name { get; set; }
    }
}

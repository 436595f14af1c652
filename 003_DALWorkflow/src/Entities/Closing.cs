/*
 * Declares Closing, a year and period pair stored as a short and a byte.
 */
namespace DAL.Workflow.Entities
{
    public class Closing
    {
        public short Pyear { get; set; }
        public byte Period { get; set; }
    }
}

/*
 * Entity whose only member is an integer Serial.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class Penalties
    {
        public int Serial { get; set; }
    }
}

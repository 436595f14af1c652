/*
 * Declares Position with a string code, English and Arabic names, and bool? Closed and
 * HealthCertificate flags.
 */
namespace DAL.Workflow.Entities
{
    public class Position
    {
        public string PositionCode { get; set; }
        public string Name { get; set; }
        public string ArabicName { get; set; }
        public bool? Closed { get; set; }
        public bool? HealthCertificate { get; set; }
    }
}

namespace Models.Workflow.BasicData.Dto
{
    /// <summary>
    /// A position with its names and whether it needs a health certificate.
    /// </summary>
    public class PositionDto
    {
        public string PositionCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool? Closed { get; set; }
        public bool? HealthCertificate { get; set; }
    }
}

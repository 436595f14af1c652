namespace Models.Workflow
{
    /// <summary>
    /// A health certificate type.
    /// </summary>
    public class HealthCertificateTypeDto
    {
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}

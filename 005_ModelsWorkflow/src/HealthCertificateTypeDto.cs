namespace Models.Workflow
{
    /// <summary>
    /// A health certificate type.
    /// </summary>
    public class HealthCertificateTypeDto
    {
    }
}

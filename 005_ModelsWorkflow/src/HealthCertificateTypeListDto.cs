namespace Models.Workflow
{
    /// <summary>
    /// A health certificate type in a list.
    /// </summary>
    public class HealthCertificateTypeListDto
    {
    }
}

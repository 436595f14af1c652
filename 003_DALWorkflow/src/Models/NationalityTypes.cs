namespace DAL.Workflow.Models
{
    /// <summary>
    /// Nationality types (Nationality.NationalityTypeCode): citizens and foreigners.
    /// </summary>
    public enum NationalityTypes
    {
        Citizens = 1,
        Foreigners = 2
    }
}

namespace Models.Workflow
{
    /// <summary>
    /// A coded item's names in English and Arabic, as templates show them.
    /// </summary>
    public class LookupNamesDto
    {
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}

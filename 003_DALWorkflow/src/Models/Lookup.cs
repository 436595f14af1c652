namespace DAL.Workflow.Models
{
    /// <summary>
    /// A code with its name in English and Arabic.
    /// </summary>
    public class Lookup
    {
        public int LookupCode { get; set; }
        public string LookupName { get; set; }
        public string LookupNameAr { get; set; }
    }
}

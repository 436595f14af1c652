namespace Models.Workflow.BasicData.Dto
{
    /// <summary>
    /// A lookup pair: a code (int, or long for request ids) and the name shown for it.
    /// </summary>
    public class LookupDto
    {
        public int LookupCode { get; set; }
        public long LookupLongCode { get; set; }
        public string LookupName { get; set; }
        public string LookupNameAr { get; set; }
    }
}

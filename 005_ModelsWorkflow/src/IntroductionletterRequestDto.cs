namespace Models.Workflow
{
    /// <summary>
    /// The introduction letter detail of a request: the letter type and the authority it is addressed to.
    /// </summary>
    public class IntroductionletterRequestDto
    {
        public int MasterRequestCode { get; set; }
        public LookupNamesDto letterTypeCodeNavigation { get; set; }
        public LookupNamesDto AuthorityCodeNavigation { get; set; }
    }
}

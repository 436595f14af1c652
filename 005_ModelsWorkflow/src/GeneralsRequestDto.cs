namespace Models.Workflow
{
    /// <summary>
    /// The general (secretarial) detail of a request: its type.
    /// </summary>
    public class GeneralsRequestDto
    {
        public int MasterRequestCode { get; set; }
        public int GeneralRequestTypeCode { get; set; }
        public LookupNamesDto GeneralRequestTypeCodeNavigation { get; set; }
    }
}

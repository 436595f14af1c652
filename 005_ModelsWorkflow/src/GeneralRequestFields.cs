namespace Models.Workflow
{
    /// <summary>
    /// The template values (RequestFields) of a general request: its type.
    /// </summary>
    public class GeneralRequestFields : RequestFields
    {
        public string GeneralRequestTypeName { get; set; }
        public string GeneralRequestTypeNameAr { get; set; }
    }
}

namespace Models.Workflow.AdministrativeRequests.Dto
{
    /// <summary>
    /// Who replaces the leaving employee in a unit of the organization structure, for a request.
    /// </summary>
    public class ReplacementOrganizationStructureDto
    {
        public int RequestCode { get; set; }
        public int RequestTypeCode { get; set; }
        public short OrganizationStructureTypeCode { get; set; }
        public string OrganizationStructureCode { get; set; }
        public int ReplacementEmployeeCode { get; set; }
    }
}

/*
 * Records which employee, by ReplacementEmployeeCode, stands in for an organization-structure unit
 * on one request. The request is named by its code plus its request-type code, and the unit by a
 * short type code plus a string code.
 */
namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class ReplacementOrganizationStructure
    {
        public int ReplacementOrganizationStructureCode { get; set; }
        public int RequestCode { get; set; }
        public int RequestTypeCode { get; set; }
        public short OrganizationStructureTypeCode { get; set; }
        public string OrganizationStructureCode { get; set; }
        public int ReplacementEmployeeCode { get; set; }
    }
}

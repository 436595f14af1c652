namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class ReplacementOrganizationStructure
    {
        public int ReplacementOrganizationStructureCode { get; set; }
    }
}

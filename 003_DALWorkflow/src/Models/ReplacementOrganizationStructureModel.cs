namespace DAL.Workflow.Models
{
    /// <summary>
    /// A manager or role holder replaced by a request (WF_ReplacementOrganizationStructures).
    /// </summary>
    public class ReplacementOrganizationStructureModel
    {
        public short OrganizationStructureTypeCode { get; set; }
        public string OrganizationStructureCode { get; set; }
        public int ReplacementEmployeeCode { get; set; }
    }
}

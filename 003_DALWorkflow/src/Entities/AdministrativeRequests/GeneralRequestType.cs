/*
 * Lookup row for general request types: code, HaveDifferentTrack flag, English Name and
 * Arabic_Name.
 */
namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class GeneralRequestType
    {
        public int GeneralRequestTypeCode { get; set; }
        public bool HaveDifferentTrack { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}

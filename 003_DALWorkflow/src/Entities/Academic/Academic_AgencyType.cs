namespace DAL.Workflow.Entities.Academic
{
    public class Academic_AgencyType
    {
        public int AgencyTypeCode { get; set; }
    }
}

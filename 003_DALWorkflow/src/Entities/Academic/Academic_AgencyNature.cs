namespace DAL.Workflow.Entities.Academic
{
    public class Academic_AgencyNature
    {
        public int AgencyNatureCode { get; set; }
    }
}

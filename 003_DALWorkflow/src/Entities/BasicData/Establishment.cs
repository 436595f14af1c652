namespace DAL.Workflow.Entities.BasicData
{
    public class Establishment
    {
        public int EstablishmentCode { get; set; }
    }
}

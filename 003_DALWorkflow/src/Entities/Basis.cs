namespace DAL.Workflow.Entities
{
    public class Basis
    {
        public int BandCode { get; set; }
    }
}

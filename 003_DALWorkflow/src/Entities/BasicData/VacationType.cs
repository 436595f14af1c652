namespace DAL.Workflow.Entities.BasicData
{
    public class VacationType
    {
        public byte VacationCode { get; set; }
    }
}

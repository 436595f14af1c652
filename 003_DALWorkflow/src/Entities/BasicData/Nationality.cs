namespace DAL.Workflow.Entities.BasicData
{
    public class Nationality
    {
        public short NationalityCode { get; set; }
        public int? NationalityTypeCode { get; set; }
    }
}

namespace DAL.Workflow.Entities
{
    public class Section
    {
        public string SectionCode { get; set; }
    }
}

namespace Models.Workflow.BasicData.Dto
{
    /// <summary>
    /// A nationality with its names.
    /// </summary>
    public class NationalityDto
    {
        public short NationalityCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}

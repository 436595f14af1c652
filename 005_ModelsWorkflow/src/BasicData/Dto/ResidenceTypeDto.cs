namespace Models.Workflow.BasicData.Dto
{
    /// <summary>
    /// A residence request type with its names.
    /// </summary>
    public class ResidenceTypeDto
    {
        public int ResidenceTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}

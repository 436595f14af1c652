namespace Models.Workflow.BasicData.Dto
{
    /// <summary>
    /// An establishment (labour office registration) with its names.
    /// </summary>
    public class EstablishmentDto
    {
        public int EstablishmentCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}

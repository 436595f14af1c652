namespace Models.Workflow.BasicData.Dto
{
    /// <summary>
    /// A residency fee type; only active types are asked for on a residence request.
    /// </summary>
    public class TypeResidencyFeesDto
    {
        public int TypeResidencyFeeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool IsActive { get; set; }
    }
}

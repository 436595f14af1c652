namespace Models.Workflow.BasicData.Dto
{
    /// <summary>
    /// An overtime type and its factor.
    /// </summary>
    public class OverTimeTypeDto
    {
        public int? OvertimeTypeCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public double Factor { get; set; }
    }
}

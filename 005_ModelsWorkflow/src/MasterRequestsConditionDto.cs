namespace Models.Workflow
{
    /// <summary>
    /// A condition that a request meets, with its name in the current language.
    /// </summary>
    public class MasterRequestsConditionDto
    {
        public bool IsSelected { get; set; }
        public int PositionConditionCode { get; set; }
        public string ConditionName { get; set; }
        public bool IsMandatory { get; set; }
        public int MasterRequestConditionCode { get; set; }
        public int ConditionCategoryCode { get; set; }
    }
}

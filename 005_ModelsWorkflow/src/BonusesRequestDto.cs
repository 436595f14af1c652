namespace Models.Workflow
{
    /// <summary>
    /// The bonus detail of a request: the amount and the month it is for.
    /// </summary>
    public class BonusesRequestDto
    {
        public int MasterRequestCode { get; set; }
        public decimal BonusAmount { get; set; }
        public int BonusYear { get; set; }
        public int BonusMonth { get; set; }
    }
}

namespace Models.Workflow
{
    /// <summary>
    /// The template values (RequestFields) of a bonus request: the date, amount and month.
    /// </summary>
    public class BonusRequestFields : RequestFields
    {
        public string BonusDate { get; set; }
        public decimal BonusAmount { get; set; }
        public int BonusYear { get; set; }
        public int BonusMonth { get; set; }
    }
}

namespace Models.Workflow
{
    /// <summary>
    /// The business card detail of a request: how many cards, the names on them and their language.
    /// </summary>
    public class PrintBusinessCardRequestDto
    {
        public int MasterRequestCode { get; set; }
        public int Quantity { get; set; }
        public string DesiredEnglishName { get; set; }
        public string DesiredArabicName { get; set; }
        public int CardLanguageCode { get; set; }
    }
}

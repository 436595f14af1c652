namespace Models.Workflow
{
    /// <summary>
    /// The template values (RequestFields) of a business card request: the quantity, the names and the card language.
    /// </summary>
    public class PrintBusinessCardRequestFields : RequestFields
    {
        public string Quantity { get; set; }
        public string DesiredEnglishName { get; set; }
        public string DesiredArabicName { get; set; }
        public string CardLanguageEn { get; set; }
        public string CardLanguageAr { get; set; }
    }
}

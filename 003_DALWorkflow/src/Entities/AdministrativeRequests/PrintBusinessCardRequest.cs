/*
 * Holds one business-card print order tied to a master request by MasterRequestCode, with the
 * quantity, the names wanted in English and Arabic, and a card-language code.
 */
namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class PrintBusinessCardRequest
    {
        public int PrintBusinessCardRequestCode { get; set; }
        public int MasterRequestCode { get; set; }
        public int Quantity { get; set; }
        public string DesiredEnglishName { get; set; }
        public string DesiredArabicName { get; set; }
        public int CardLanguageCode { get; set; }
    }
}

/*
 * Award record tied to a master request by MasterRequestCode, with a required award type and
 * optional agency type, agency nature and currency.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_Award
    {
        public int AwardCode { get; set; }
        public int MasterRequestCode { get; set; }
        public string AwardTitle { get; set; }
        public string AgencyTitle { get; set; }
        public int AwardTypeCode { get; set; }
        /// <summary>
        /// These three codes are nullable, so their navigations may be null; the currency key is a
        /// byte.
        /// </summary>
        public int? AgencyTypeCode { get; set; }
        public int? AgencyNatureCode { get; set; }
        public byte? CurrencyCode { get; set; }
        public Academic_AwardType AwardTypeCodeNavigation { get; set; }
        public Academic_AgencyType AgencyTypeCodeNavigation { get; set; }
        public Academic_AgencyNature AgencyNatureCodeNavigation { get; set; }
        public Currency CurrencyCodeNavigation { get; set; }
    }
}

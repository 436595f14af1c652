/*
 * Declares the request type entity: an int id, Arabic and English names, notification switches,
 * signature comment rules, print and signature strings, and terms file names.
 */
namespace DAL.Workflow.Entities.BasicData
{
    /// <summary>
    /// Not in DAL.Workflow.Entities: HelpdeskRequestAppService imports it and also uses an enum
    /// named WfRequestType (WfRequestType.HelpDesk).
    /// </summary>
    public class WfRequestType
    {
        public int RequestTypeId { get; set; }
        public string RequestTypeName { get; set; }
        public string RequestTypeNameEn { get; set; }
        public bool IsMobile { get; set; }
        public bool SendEmailNotification { get; set; }
        public bool AsyncWhatsAppMessage { get; set; }
        public string SignatureUrl { get; set; }
        /// <summary>
        /// DisplayUserName is a byte, not a bool, so it can hold more than two settings.
        /// </summary>
        public byte DisplayUserName { get; set; }
        public string RequsetPrint { get; set; }
        public bool SignatureRefusedComentMandatory { get; set; }
        /// <summary>
        /// SignatureApprovedComentMandatory and SignatureApprovedCommentMandatory are two separate
        /// auto-properties, so setting one leaves the other unchanged.
        /// </summary>
        public bool SignatureApprovedComentMandatory { get; set; }
        public bool SignatureApprovedCommentMandatory { get; set; }
        public string TermsAndConditionsFileNameAr { get; set; }
        public string TermsAndConditionsFileNameEn { get; set; }
    }
}

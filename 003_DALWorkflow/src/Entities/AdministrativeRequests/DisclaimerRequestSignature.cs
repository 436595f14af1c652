/*
 * One signature step on a request: the signing user with navigation, the user type, step number,
 * and byte Turn and Approved values.
 */
namespace DAL.Workflow.Entities.AdministrativeRequests
{
    public class DisclaimerRequestSignature
    {
        public int DisclaimerRequestSignatureCode { get; set; }
        /// <summary>
        /// RequestCode and RequestTypeCode have no navigations in this class.
        /// </summary>
        public int RequestCode { get; set; }
        public int RequestTypeCode { get; set; }
        public int UserCode { get; set; }
        public SecurityUser SecurityUserNavigation { get; set; }
        public int UserTypeCode { get; set; }
        public int StepNumber { get; set; }
        public byte Turn { get; set; }
        public byte Approved { get; set; }
    }
}

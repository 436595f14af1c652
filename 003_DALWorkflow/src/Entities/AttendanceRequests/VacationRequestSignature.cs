/*
 * One approver row per step of a vacation request, with user, user type, step, turn and approval
 * byte. IsReplacementEmployee sets such a row apart from the ordinary approver rows.
 */
namespace DAL.Workflow.Entities.AttendanceRequests
{
    public class VacationRequestSignature
    {
        public long VacationRequestSignatureId { get; set; }
        public int VacationRequestId { get; set; }
        public int UserId { get; set; }
        public int UserTypeCode { get; set; }
        public int StepNumber { get; set; }
        public int Turn { get; set; }
        public byte Approved { get; set; }
        public bool IsReplacementEmployee { get; set; }
    }
}

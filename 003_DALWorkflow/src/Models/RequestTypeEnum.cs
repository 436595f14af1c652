namespace DAL.Workflow.Models
{
    /// <summary>
    /// Request type codes (WF_RequestType) by which the payroll sync is dispatched. The code gives
    /// permission 2, promotion 10 (its payroll WebLinkSerial prefix), vacation 11, back to work 49 and
    /// social care 65; the other codes must equal the production WF_RequestType codes.
    /// A time sheet request is the work time edit request.
    /// </summary>
    public enum RequestTypeEnum
    {
        PermissionRequest = 2,
        PromotionRequest = 10,
        VacationRequest = 11,
        BackToWorkRequest = 49,
        SocialCareRequest = 65,
        HrBeginningBalanceRequest = 101,
        AssignmentRequest = 102,
        TransferRequest = 103,
        MonthlyEffectsRequest = 104,
        TimeSheetRequest = 105,
        WorkTimeEditRequest = TimeSheetRequest,
        BonusRequest = 106,
        ChangeEmployeeDataRequest = 107,
        RenewContractRequest = 108,
        NewJobRequest = 109,
        RehireEmployeeRequest = 110,
        OverTimeRequest = 111,
        FinalOverTimeRequest = 112,
        FingerPrintRequest = 113,
        HourlyCompensationRequest = 114,
        HourlyCompensationFinalRequest = 115,
        AmalLoanRequest = 116,
        PenaltyRequest = 117,
        AirTicketRequest = 118,
        NewHireRequest = 119,
        ResignationRequest = 120,
        HealthCertificateRequest = 121,
        // The name the new-job requests give their type.
        طلب_وظيفة = NewJobRequest
    }
}

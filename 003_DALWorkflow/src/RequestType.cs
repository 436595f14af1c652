using DAL.Workflow.Models;
namespace DAL.Workflow
{
    /// <summary>
    /// Request types by their WF_RequestType id, as delegations name them (DelegationTypeId) and as
    /// the payroll sync reads them from WF_MasterRequests. The code does not give the numbers; each
    /// must match the row of the database (the sync's ones are those of RequestTypeEnum).
    /// </summary>
    public enum RequestType
    {
        PermissionRequest = 2,
        VacationRequest = 11,
        OverTimeRequestFinal = 47,
        ChangeEmployeeData = 107,
        RenewEmployeeContract = 108,
        Rehire = 110,
        HealthCertificateRenew = 121,
        OverTimeRequest = RequestTypeEnum.OverTimeRequest,
        LeaveRequest = 11,
        MaintenanceRequest = 21,
        VehicleRequest = 22,
        GeneralRequest = 24,
        PrintBusinessCardRequest = 25,
        IntroductionletterRequest = 26,
        MedicalInquiry = 29,
        FinancialPaymentRequest = 30,
        FinancialPaymentHrRequest = 31,
        EqamaRequest = 32,
        MedicalInsuranceRegisteration = 33,
        MedicalInsuranceCancellation = 34,
        TargetRequest = 35,
        CustomDecisionRequest = 36,
        BackToWorkRequest = 49,
        TransferRequest = 103,
        BonusRequest = 106,
        ChangeEmployeeDataRequest = 107,
        NewJobRequest = 109,
        ResidenceRequest = EqamaRequest,
        HealthCertificate = RequestTypeEnum.HealthCertificateRequest,
        Resignation = RequestTypeEnum.ResignationRequest,
        Disclaimer = 122
    }
}

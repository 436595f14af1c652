/*
 * Lists the e-mail template codes. A member with no explicit value takes the previous value plus
 * one, and each explicit assignment restarts that count, so several names share a number.
 */
namespace Models.Workflow
{
    /// <summary>
    /// Codes of the e-mail templates (EmailTemplate rows, one per employee level).
    /// </summary>
    public enum EmailTemplateCodes
    {
        /// <summary>
        /// Starts the run at 1, so the implicit members below count on from here:
        /// TransferSignatoryPending is 4, SubmittingNewRequestToManager is 20 and
        /// TransferRequestAppliedByCitizenToFamilyMemberAccepted is 32.
        /// </summary>
        TransferMasterPending = 1,
        TransferSeniorPending,
        TransferRequestedPending,
        TransferSignatoryPending,
        FinancialPaymentMasterPending,
        FinancialPaymentSeniorPending,
        FinancialPaymentRequestedPending,
        FinancialPaymentSignatoryPending,
        FinancialPaymentHrMasterPending,
        FinancialPaymentHrSeniorPending,
        FinancialPaymentHrRequestedPending,
        FinancialPaymentHrSignatoryPending,
        BackToWorkMasterPending,
        BackToWorkSeniorPending,
        BackToWorkRequestedPending,
        NewJobMasterPending,
        NewJobSeniorPending,
        NewJobRequestedPending,
        NewJobSignatoryPending,
        SubmittingNewRequestToManager,
        SubmittingNewRequestToGovernmentSupport,
        SubmittingNewRequestToProjectSupport,
        SubmittingNewRequestToManager_HelpdeskRequest,
        SubmittingNewRequestToGovernmentSupport_HelpdeskRequest,
        SubmittingNewRequestToProjectSupport_HelpdeskRequest,
        SubmittingNewRequestToManager_HealthCertificateRequest,
        SubmittingNewRequestToGovernmentSupport_HealthCertificateRequest,
        SubmittingNewRequestToProjectSupport_HealthCertificateRequest,
        TransferRequestAppliedByCitizenToCitizen,
        TransferRequestAppliedByCitizenToEmployee,
        TransferRequestAppliedByCitizenToFamilyMember,
        TransferRequestAppliedByCitizenToFamilyMemberAccepted,
        /// <summary>
        /// Takes 3 again, the same value as TransferRequestedPending and CancelRequest. Names with
        /// equal values compare equal, a switch can hold only one of them as a case, and converting
        /// 3 to text may give any of them.
        /// </summary>
        OverTimeRequest = 3,
        /// <summary>
        /// Restarts the count at 60, so the four names after it are 61 to 64.
        /// </summary>
        CancelAdministrativeRequest = 60,
        ResidenceRequests_Delete,
        HealthCertificateRequestDeleteEmployee,
        RequestSubject,
        طلب_محذوف,

        PermissionSubmitted = 1,
        PermissionRequestDelete = 2,
        CancelRequest = 3,
        Requests = 4,
        DepartmentResponseOnRequest = 65,
        ResignationRequest = 66,
        RequestDeleted = 67
    }
}

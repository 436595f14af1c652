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
        HealthCertificateRenew = 121
    }
}

/*
 * Declares enums whose members carry fixed integer values, all set explicitly except in
 * DisplayUserName. Converting these to and from int therefore depends on the exact numbers, not on
 * member order.
 */
namespace DAL.Workflow
{
    /// <summary>
    /// The values 60, 61 and 63 leave 62 unused, so casting 62 gives a value with no named member.
    /// </summary>
    public enum DayOffDependOn
    {
        TimeAttend = 60,
        TimeSchedule = 61,
        Nothing = 63,
    }

    /// <summary>
    /// Without explicit values, FromEmployees is 0, which is also the default, and FromUsers is 1;
    /// reordering the members changes both numbers.
    /// </summary>
    public enum DisplayUserName
    {
        FromEmployees,
        FromUsers
    }

    public enum AddDisclaimerFromResignationRequest
    {
        IgnoareAddDisclaimerRequest = 101,
        AfterResignationApproval = 102,
        BeforResignationApproval = 103,
    }

    public enum CompensationRequestDependOn
    {
        DependOnAttendance = 0,
        DependOnMissionPermission = 1
    }


    public enum AllowanceType
    {
        Money = 0,
        Balance = 1,
        MoneyAndBalance = 2
    }

    public enum CommonPrivileges
    {
        ProvideWorkflowAtAnyTime = 1132,

        ViewGeneralInformation = 1004,

        UpdateEmployeeImage = 1005,

        ViewContractInformation = 1033,

        ViewSocialInsurance = 1035,

        ViewMedicalInsurance = 1196,

        ViewSalaryDetails = 1034,

        ViewAttendance = 1037,

        ViewBalanceCheck = 1228,

        EmployeesPormotionsView = 3991,

        EmployeesQualificationsView = 3990,

        ViewVacations = 1036,

        EmployeesPermissionsView = 1297,

        ViewMyAttendance = 1197,

        EmployeeTasksView = 1249,

        CanModifyFingerPrintRequestFromSign = 15540,

        ResidenceEditRequestFromSignature = 15576,

        ViewClientCountry = 1447,

        ViewCountryConfigration = 1449,

        SaveCountryConfigration = 1450,

    }

    public enum BonusAmountType
    {
        Fixed = 1,
        MaxLimit = 2
    }

    public enum CommitteeAuthorization
    {
        Supervisor = 1,
        Council = 2
    }
    public enum CompensationFactorType
    {
        Amount = 10,
        Days = 11,
        Hours = 12,
        Minutes = 13
    }
    public enum DropDownTextKinds
    {
        NameOnly = 1,
        CodeAndName = 2
    }

    /// <summary>
    /// Default is 68, then Org9 through Org4 take 69 through 74, so the number rises as the digit
    /// in the name falls.
    /// </summary>
    public enum AddOrganizationStructureFrom
    {
        Default = 68,
        Org9 = 69,
        Org8 = 70,
        Org7 = 71,
        Org6 = 72,
        Org5 = 73,
        Org4 = 74,
    }
}

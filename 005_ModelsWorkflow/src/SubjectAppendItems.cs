namespace Models.Workflow
{
    /// <summary>
    /// What an e-mail template appends to its subject (SubjectAppendCode).
    /// </summary>
    public enum SubjectAppendItems
    {
        EmployeeNationalityAndName = 1,
        EmployeeNameAndNationality = 2
    }
}

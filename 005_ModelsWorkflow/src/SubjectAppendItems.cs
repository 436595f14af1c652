namespace Models.Workflow
{
    /// <summary>
    /// What a template appends to its e-mail subject (SubjectAppendCode): an employee name in one language.
    /// </summary>
    public enum SubjectAppendItems
    {
        EmployeeArabic = 1,
        EmployeeEnglish = 2,
        AppendEmployeeArabicName = 3,
        AppendEmployeeEnglishName = 4,
        EmployeeNumber = 5,
        EmployeeName = 6,

        EmployeeNationalityAndName = 1,
        EmployeeNameAndNationality = 2,
        RequestEmployeeArabicName = EmployeeArabic,
        RequestEmployeeEnglishName = EmployeeEnglish,
        EmployeeNameAr = EmployeeArabic,
        EmployeeNameEn = EmployeeEnglish,
    }
}

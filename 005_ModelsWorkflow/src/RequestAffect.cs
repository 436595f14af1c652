namespace Models.Workflow
{
    /// <summary>
    /// What a permission type consumes (VacationAffectionCode).
    /// </summary>
    public enum RequestAffect
    {
        VacationBalance = 1
    }
}

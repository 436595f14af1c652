namespace Models.Workflow
{
    /// <summary>
    /// What the files of a request belong to (RequestsFile.RequestSourceCode).
    /// </summary>
    public enum RequestSource
    {
        AttendanceVacationRequest = 1
    }
}

namespace BLL.Workflow
{
    /// <summary>
    /// Track step user types that the request services treat apart (in BLL.Workflow, where the
    /// services find it before the UserType entity).
    /// </summary>
    public enum UserType
    {
        WfProcedureAdministrator = 5
    }
}

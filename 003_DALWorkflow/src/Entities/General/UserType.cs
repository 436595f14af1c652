namespace DAL.Workflow.Entities.General
{
    /// <summary>
    /// Not in DAL.Workflow.Entities or .BasicData: PermissionRequestAppService imports both and
    /// also uses an enum named UserType (UserType.WfProcedureAdministrator).
    /// </summary>
    public class UserType
    {
        public int UserTypeId { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
    }
}

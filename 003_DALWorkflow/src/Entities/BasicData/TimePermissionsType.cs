namespace DAL.Workflow.Entities.BasicData
{
    public class TimePermissionsType
    {
        public int TimePermissionCode { get; set; }
    }
}

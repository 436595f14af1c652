namespace DAL.Workflow.IRepositories
{
    public interface IOtherEmployeeTrackRepo
    {
        int? GetOtherEmployeeTrack(int employeeCode, int requestTypeId, int typeCode);
    }
}

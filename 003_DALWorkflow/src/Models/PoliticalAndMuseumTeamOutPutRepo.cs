namespace DAL.Workflow.Models
{
    /// <summary>
    /// MasterRequestsAppService imports this class's nested types statically but uses none of
    /// them, so it holds nothing.
    /// </summary>
    public static class PoliticalAndMuseumTeamOutPutRepo
    {
    }
}

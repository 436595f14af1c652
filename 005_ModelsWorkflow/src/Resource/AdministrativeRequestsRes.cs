namespace Models.Workflow.Resource
{
    /// <summary>
    /// Messages and labels of the administrative requests (residence, health certificates).
    /// </summary>
    public static class AdministrativeRequestsRes
    {
        public static string TrackCodeNotValidWithResidenceType => "The track is not the one set for the employee and this residence type.";
        public static string MsgFeeRequired => "The fee {0} is required.";
        public static string ValidLabel => "Valid";
        public static string ExpiredLael => "Expired";
    }
}

namespace Models.Workflow
{
    /// <summary>
    /// Config WFPermissionCalcMinute: permission minutes are limited per request (daily) or per period (whole permission).
    /// </summary>
    public enum PermissionCalcWay
    {
        Daily = 1,
        WholePermission = 2
    }
}

namespace DAL.Workflow
{
    /// <summary>
    /// ConfigParameter keys that are read by their name (Convert.ToString of the member).
    /// </summary>
    public enum ConfigParametersCodes
    {
        WFWorkedAzure
    }
}

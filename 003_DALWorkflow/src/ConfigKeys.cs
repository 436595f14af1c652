namespace DAL.Workflow
{
    /// <summary>
    /// Config keys read by their name (Convert.ToString of the member is the ConfigKey).
    /// </summary>
    public enum ConfigKeys
    {
        LocationManadatory
    }
}

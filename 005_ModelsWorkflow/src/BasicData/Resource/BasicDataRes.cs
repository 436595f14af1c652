namespace Models.Workflow.BasicData.Resource
{
    /// <summary>
    /// Messages of the basic-data screens.
    /// </summary>
    public static class BasicDataRes
    {
        public static string NotExistdata => "The data does not exist.";
    }
}

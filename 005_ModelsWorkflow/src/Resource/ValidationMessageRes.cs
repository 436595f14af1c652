namespace Models.Workflow.Resource
{
    /// <summary>
    /// Validation messages shown to the user.
    /// </summary>
    public static class ValidationMessageRes
    {
        public static string MsgRequestNotExist => "The requested record does not exist.";
    }
}

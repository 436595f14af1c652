namespace Models.Workflow
{
    /// <summary>
    /// The template values (RequestFields) of a back-to-work request.
    /// </summary>
    public class BackToWorkRequestFields : RequestFields
    {
    }
}

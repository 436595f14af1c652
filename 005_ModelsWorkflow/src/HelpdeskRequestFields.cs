namespace Models.Workflow
{
    /// <summary>
    /// The template values (RequestFields) of a help-desk request.
    /// </summary>
    public class HelpdeskRequestFields : RequestFields
    {
    }
}

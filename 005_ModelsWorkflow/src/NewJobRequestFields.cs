namespace Models.Workflow
{
    /// <summary>
    /// The template values (RequestFields) of a new job request.
    /// </summary>
    public class NewJobRequestFields : RequestFields
    {
    }
}

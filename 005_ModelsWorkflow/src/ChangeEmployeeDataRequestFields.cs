namespace Models.Workflow
{
    /// <summary>
    /// The template values (RequestFields) of an employee data change request.
    /// </summary>
    public class ChangeEmployeeDataRequestFields : RequestFields
    {
    }
}

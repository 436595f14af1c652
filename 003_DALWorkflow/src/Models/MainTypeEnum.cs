namespace DAL.Workflow.Models
{
    /// <summary>
    /// The main type of a request: 0 adds a new request (its cancellation is another main type).
    /// </summary>
    public enum MainTypeEnum
    {
        Add = 0,
        // The name the new-job requests give a new request.
        طلب_جديد = Add
    }
}

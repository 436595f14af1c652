namespace DAL.Workflow.Models
{
    /// <summary>
    /// The state of a row that is deleted by marking it rather than removing it.
    /// </summary>
    public enum RowStatusEnum
    {
        // Chosen here (the code gives only Deleted): must match the production row status codes.
        Active = 1,
        Deleted = 2
    }
}

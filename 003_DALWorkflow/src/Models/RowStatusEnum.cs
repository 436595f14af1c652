namespace DAL.Workflow.Models
{
    /// <summary>
    /// The state of a row that is deleted by marking it rather than removing it.
    /// </summary>
    public enum RowStatusEnum
    {
        Deleted = 2
    }
}

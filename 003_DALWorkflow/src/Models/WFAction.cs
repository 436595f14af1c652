namespace DAL.Workflow.Models
{
    /// <summary>
    /// What a user does with a request, as a privilege check names it.
    /// </summary>
    public enum WFAction
    {
        Add = 1
    }
}

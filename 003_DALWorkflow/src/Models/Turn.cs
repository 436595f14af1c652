namespace DAL.Workflow.Models
{
    /// <summary>
    /// A signature's turn: the first signer's turn is open (0) as soon as the request is filed;
    /// the others wait (2) until the signer before them has acted (1).
    /// </summary>
    public enum Turn
    {
        RequestCreator = 0,
        NotCreator = 2
    }
}

namespace Models.Workflow.BasicData.Dto
{
    /// <summary>
    /// The lookups of the mission place screen.
    /// </summary>
    public class MissionPlaceLookUpDto
    {
    }
}

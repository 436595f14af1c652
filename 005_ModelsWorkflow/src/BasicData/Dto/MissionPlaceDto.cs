namespace Models.Workflow.BasicData.Dto
{
    /// <summary>
    /// A mission place.
    /// </summary>
    public class MissionPlaceDto
    {
    }
}

namespace Models.Workflow.BasicData.Dto
{
    /// <summary>
    /// A mission place as seen from an employee's level.
    /// </summary>
    public class MissionPlaceLevelDto
    {
    }
}

namespace Models.Workflow
{
    /// <summary>
    /// A monthly effect type.
    /// </summary>
    public class MonthlyEffectTypeDto
    {
    }
}

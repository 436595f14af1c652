namespace DAL.Workflow
{
    /// <summary>
    /// The overtime types (OvertimeTypes rows) that the final approval splits into morning and
    /// evening minutes: 8 the morning end, 9 the evening begin, 10 the night, 11 both morning and
    /// evening (the payroll sync gives 11 its own morning-and-evening branch).
    /// </summary>
    public enum OvertimeTypes
    {
        MorningEnd = 8,
        EveningBegin = 9,
        NightTime = 10,
        MorningAndEvening = 11
    }
}

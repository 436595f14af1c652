namespace DAL.Workflow.Entities
{
    /// <summary>
    /// A work shift (ShiftsTypes, of the ERP): its names, whether its times are fixed (type 1, from
    /// and to as "HH:mm") or run from the clock-in (type 2), its working hours, and whether minutes
    /// worked before the clock-in's shift start are ignored.
    /// </summary>
    public class ShiftsType
    {
        public int ShiftCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public int ShiftTimeTypeCode { get; set; }
        public string ShiftTimeFrom { get; set; }
        public string ShiftTimeTo { get; set; }
        public double? WorkingHours { get; set; }
        public bool IgnoreMinutesBeforeTimeIn { get; set; }
    }
}

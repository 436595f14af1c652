/*
 * Plain settable values with no logic of their own, six flags and four numbers, carried together
 * in one object.
 */
namespace Models.Workflow.AdministrativeRequests.Dto
{
    /// <summary>
    /// The overtime settings of ConfigParameter that saving an overtime request reads at once.
    /// </summary>
    public class OverTimeRequestConfigParameter
    {
        public bool WfOverTimeRequestCommentMandatory { get; set; }
        public bool WFDisplayOverTimeRequestToDate { get; set; }
        public bool OverTimeFinalRequired { get; set; }
        public bool DependsOnTheMonthOfClosure { get; set; }
        public int WFStartPeriodTransaction { get; set; }
        /// <summary>
        /// Until they are set, the numbers read as 0 and every flag as false. An instance built
        /// without loading the settings therefore has both WFMinOverTimeHoursCount and
        /// WFMaxOverTimeHoursCount at zero.
        /// </summary>
        public double WFMinOverTimeHoursCount { get; set; }
        public double WFMaxOverTimeHoursCount { get; set; }
        public int WFMethodOFCalculateOvertime { get; set; }
        public bool WFOvertimeFinalFromTimeAttandanceOnly { get; set; }
        public bool WFOvertimeFinalDontExceedMaxOverTime { get; set; }
    }
}

/*
 * Holds a leave type for request screens. Its code is a byte, so codes run from 0 to 255, and its
 * bool flags for comment, attachment and other options default to false.
 */
namespace Models.Workflow.BasicData.Dto
{
    /// <summary>
    /// A leave type as the request screens list it.
    /// </summary>
    public class VacationTypeDto
    {
        public byte VacationCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public bool MandatoryComment { get; set; }
        public bool AttachedFileMandatory { get; set; }
        public bool IncludeWorkingHour { get; set; }
        public byte VacationCollectCode { get; set; }
        /// <summary>
        /// Left null, the type carries no fixed day count.
        /// </summary>
        public int? FixedNumberOfDays { get; set; }
        public bool IsMissionPlace { get; set; }
        public string Mycolor { get; set; }
        public string Abbreviation { get; set; }
        public bool ForShowOnlyInAttendanceSystem { get; set; }
        public bool WF_IsMultiSelect { get; set; }
        public bool CanSplitVacation { get; set; }
    }
}

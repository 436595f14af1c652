/*
 * Holds the new job that a request asks for: each code (level, section, grade, general type) sits
 * beside its display name and its lookup navigation, and the conditions list carries chosen and
 * unchosen conditions alike, told apart by IsSelected.
 */
using System.Collections.Generic;

namespace Models.Workflow.RecruitRequests.Dto
{
    /// <summary>
    /// The new job detail of a request.
    /// </summary>
    public class NewJobRequestDto
    {
        public int MasterRequestCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string JobName { get; set; }
        public string Responsibilitie { get; set; }
        /// <summary>
        /// Level, grade and general type codes are nullable, so a new job may leave them unset,
        /// while the section code is a string rather than a number.
        /// </summary>
        public int? LevelCode { get; set; }
        public string SectionCode { get; set; }
        public int? EmployeeGradeCode { get; set; }
        public byte? GeneralTypeCode { get; set; }
        public string SectionName { get; set; }
        public string LevelName { get; set; }
        public string GradeName { get; set; }
        public string GeneralTypeName { get; set; }
        public LookupNamesDto SectionCodeNavigation { get; set; }
        public LookupNamesDto LevelCodeNavigation { get; set; }
        public LookupNamesDto EmployeeGradeCodeNavigation { get; set; }
        public LookupNamesDto GeneralTypeCodeNavigation { get; set; }
        public List<NewJobRequestConditionDto> NewJobRequestConditionNavigations { get; set; }
        public WfMasterRequestDto MasterRequestsCodeNavigation { get; set; }
    }
}

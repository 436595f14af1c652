/*
 * The job-position detail of a workflow master request. WfMasterRequest reaches it through
 * NewJobRequestNavigations, and the two share MasterRequestCode. It holds English and Arabic names
 * and the responsibilities text. It also holds optional level, section, grade and general-type
 * codes, each paired with a navigation, and its list of conditions.
 */
using DAL.Workflow.Entities.BasicData;
using System.Collections.Generic;

namespace DAL.Workflow.Entities.RecruitRequests
{
    public class WF_NewJobRequest
    {
        public int MasterRequestCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string Responsibilitie { get; set; }
        public int? LevelCode { get; set; }
        public string SectionCode { get; set; }
        public int? EmployeeGradeCode { get; set; }
        public byte? GeneralTypeCode { get; set; }
        public Section SectionCodeNavigation { get; set; }
        public Levels LevelCodeNavigation { get; set; }
        public EmployeeGrades EmployeeGradeCodeNavigation { get; set; }
        public GeneralTypes GeneralTypeCodeNavigation { get; set; }
        public ICollection<WF_NewJobRequestCondition> NewJobRequestConditionNavigations { get; set; }
    }
}

/*
 * One health card for an employee, with a number, an issue place, and optional issue, expiry and
 * end-of-training dates. Each date has its own Hijri text field that is set apart from the
 * DateTime.
 */
using System;

namespace DAL.Workflow.Entities.BasicData
{
    public class HealthCard
    {
        public int HealthCardCode { get; set; }
        public int EmployeeCode { get; set; }
        public string CardNumber { get; set; }
        public DateTime? IssueDate { get; set; }
        public DateTime? ExpireDate { get; set; }
        public string IssuePlace { get; set; }
        public DateTime? EndTrainingDate { get; set; }
        public string IssueDateHijri { get; set; }
        public string ExpireDateHijri { get; set; }
        public string EndTrainingDateHijri { get; set; }
    }
}

/*
 * Status type keyed by an integer code and carrying a CreateModify audit value.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class EmploymentStatusTypes
    {
        public int EmploymentStatusTypeCode { get; set; }
        public CreateModify Audit { get; set; }
    }
}

/*
 * Links an employee to an establishment by their integer codes, under its own key.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class EmployeeLaborOffice
    {
        public int EmployeeLaborOfficeCode { get; set; }
        public int EmployeeCode { get; set; }
        public int EstablishmentCode { get; set; }
    }
}

/*
 * Declares a circulars decision employee row, linked to its decision by CircularsDecisionCode.
 */
namespace DAL.Workflow.Entities.General
{
    public class CircularsDecisionEmployee
    {
        public int CircularsDecisionEmployeeCode { get; set; }
        public int CircularsDecisionCode { get; set; }
    }
}

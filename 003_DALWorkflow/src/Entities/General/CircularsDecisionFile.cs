/*
 * Declares a circulars decision file row, linked to its decision by CircularsDecisionCode.
 */
namespace DAL.Workflow.Entities.General
{
    public class CircularsDecisionFile
    {
        public int CircularsDecisionFileCode { get; set; }
        public int CircularsDecisionCode { get; set; }
    }
}

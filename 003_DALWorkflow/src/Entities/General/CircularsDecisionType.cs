/*
 * Declares a circulars decision type with an int code and a CreateModify Audit.
 */
namespace DAL.Workflow.Entities.General
{
    public class CircularsDecisionType
    {
        public int CircularsDecisionTypeCode { get; set; }
        public CreateModify Audit { get; set; }
    }
}

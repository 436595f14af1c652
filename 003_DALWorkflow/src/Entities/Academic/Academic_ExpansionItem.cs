/*
 * Entity holding only its integer ExpansionItemCode key.
 */
namespace DAL.Workflow.Entities.Academic
{
    public class Academic_ExpansionItem
    {
        public int ExpansionItemCode { get; set; }
    }
}

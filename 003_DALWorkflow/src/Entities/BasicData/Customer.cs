/*
 * Entity whose only member is its integer key, CustomerCode.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class Customer
    {
        public int CustomerCode { get; set; }
    }
}

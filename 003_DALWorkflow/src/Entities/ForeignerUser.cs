/*
 * Declares ForeignerUser, an entity that carries only its int key.
 */
namespace DAL.Workflow.Entities
{
    public class ForeignerUser
    {
        public int ForeignerUserCode { get; set; }
    }
}

using System.ComponentModel.DataAnnotations;

namespace DAL.Workflow.Entities
{
    public class SystemMenu
    {
        /// <summary>No configuration class is applied to this entity, so the key is set here.</summary>
        [Key]
        public int SystemMenuCode { get; set; }
    }
}

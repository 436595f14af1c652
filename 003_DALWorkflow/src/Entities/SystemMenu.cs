using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace DAL.Workflow.Entities
{
    public class SystemMenu
    {
        /// <summary>No configuration class is applied to this entity, so the key is set here.</summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int SystemMenuCode { get; set; }
        public string MenuName { get; set; }
    }
}

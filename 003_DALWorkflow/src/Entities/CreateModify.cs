using System;

namespace DAL.Workflow.Entities
{
    /// <summary>
    /// Who created and last modified a row, and when; owned by the entities that carry an Audit.
    /// </summary>
    public class CreateModify
    {
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }
    }
}

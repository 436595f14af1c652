// Stands in for the maker's audit DTO (SST.ApiCoreBase): who created or last changed a record
// and when, filled by CreateFactory for an add or an edit.
using System;

namespace SST.ApiCoreBase
{
    public class CreateModifyDto
    {
        public enum FillOptions
        {
            Add,
            Edit
        }

        public int? CreatedBy { get; set; }
        public DateTime? CreationDate { get; set; }
        public int? ModifiedBy { get; set; }
        public DateTime? ModificationDate { get; set; }

        public static CreateModifyDto CreateFactory(int actionBy, DateTime actionDate, FillOptions option)
        {
            if (option == FillOptions.Add)
            {
                return new CreateModifyDto { CreatedBy = actionBy, CreationDate = actionDate };
            }
            return new CreateModifyDto { ModifiedBy = actionBy, ModificationDate = actionDate };
        }
    }
}

/*
 * A plain data holder: an author order code, two name fields and a CreateModifyDto audit block.
 */
using SST.ApiCoreBase;

namespace Models.Workflow
{
    public class AcademicAuthorOrderDto
    {
        public int AuthorOrderCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public CreateModifyDto Audit { get; set; }
    }
}

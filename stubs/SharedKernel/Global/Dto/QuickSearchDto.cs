// Stands in for the maker's search DTO (SharedKernel.Global.Dto): a quick-search text, the flag
// that turns it on, and the page asked for.
using SST.ExtensionMethods.Paging;

namespace SharedKernel.Global.Dto
{
    public class QuickSearchDto
    {
        public bool IsQuickSearch { get; set; }
        public string SrchQuickSearch { get; set; }
        public PagingRequest PagingRequest { get; set; } = new PagingRequest();
    }
}

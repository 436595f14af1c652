// Stands in for the maker's paging request (SST.ExtensionMethods.Paging): which page of how many
// rows, sorted by which column.
namespace SST.ExtensionMethods.Paging
{
    public class PagingRequest
    {
        public int PageNumber { get; set; } = 1;
        public int PageSize { get; set; } = 10;
        public string SortBy { get; set; }
        public SortDirection SortDirection { get; set; }
    }
}

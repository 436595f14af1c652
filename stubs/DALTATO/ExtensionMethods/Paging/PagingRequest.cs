// Stands in for the maker's DALTATO.ExtensionMethods.Paging.PagingRequest: which page, how big, and the sort.
namespace DALTATO.ExtensionMethods.Paging
{
    public class PagingRequest
    {
        public int PageNumber { get; set; } = 1;
        public int PageSize { get; set; } = 10;
        public string SortColumn { get; set; }
        public SortDirection SortDirection { get; set; }
    }
}

// Stands in for the maker's DALTATO.ExtensionMethods search helpers: SetSortByCustomColumn sets the sort that ToPagingResult applies.
using DALTATO.ExtensionMethods.Paging;

namespace DALTATO.ExtensionMethods
{
    public static class SearchExtensions
    {
        public static void SetSortByCustomColumn(this IPagingSearch search, string column, SortDirection direction)
        {
            search.PagingRequest ??= new PagingRequest();
            search.PagingRequest.SortColumn = column;
            search.PagingRequest.SortDirection = direction;
        }
    }
}

// Stands in for the maker's SST.ExtensionMethods search helper: SetSortByCustomColumn under its SST
// name, with SST's sort direction, handed on to DALTATO.ExtensionMethods' one for request searches.
using DALTATO.ExtensionMethods.Paging;
using SortDirection = SST.ExtensionMethods.Paging.SortDirection;

namespace SST.ExtensionMethods
{
    public static class SearchExtensions
    {
        public static void SetSortByCustomColumn(this IPagingSearch search, string column, SortDirection direction)
        {
            DALTATO.ExtensionMethods.SearchExtensions.SetSortByCustomColumn(search, column,
                direction == SortDirection.Descending ? DALTATO.ExtensionMethods.Paging.SortDirection.DESC : DALTATO.ExtensionMethods.Paging.SortDirection.ASC);
        }
    }
}

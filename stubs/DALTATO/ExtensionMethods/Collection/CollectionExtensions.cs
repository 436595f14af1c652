// Stands in for the maker's DALTATO.ExtensionMethods.Collection helpers that the overtime final
// signatures call: SetSortByCustomColumn sets the sort that ToPagingResult applies (as the
// DALTATO.ExtensionMethods one does).
using DALTATO.ExtensionMethods.Paging;

namespace DALTATO.ExtensionMethods.Collection
{
    public static class CollectionExtensions
    {
        public static void SetSortByCustomColumn(this IPagingSearch search, string column, SortDirection direction)
        {
            DALTATO.ExtensionMethods.SearchExtensions.SetSortByCustomColumn(search, column, direction);
        }
    }
}

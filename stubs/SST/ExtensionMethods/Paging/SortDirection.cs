// Stands in for the maker's sort direction of a paging request (SST.ExtensionMethods.Paging).
namespace SST.ExtensionMethods.Paging
{
    public enum SortDirection
    {
        Ascending,
        Descending
    }
}

// Stands in for the maker's DALTATO.ExtensionMethods.Paging.SortDirection.
namespace DALTATO.ExtensionMethods.Paging
{
    public enum SortDirection
    {
        ASC,
        DESC,
        Desc = DESC
    }
}

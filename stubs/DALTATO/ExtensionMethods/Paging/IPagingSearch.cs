// Stands in for the maker's DALTATO paging search model: a search that carries its page request.
namespace DALTATO.ExtensionMethods.Paging
{
    public interface IPagingSearch
    {
        PagingRequest PagingRequest { get; set; }
    }
}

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

        /// <summary>The same page for the callers written against DALTATO's paging.</summary>
        public static implicit operator DALTATO.ExtensionMethods.Paging.PagingRequest(PagingRequest request)
        {
            if (request == null)
                return null;
            return new DALTATO.ExtensionMethods.Paging.PagingRequest
            {
                PageNumber = request.PageNumber,
                PageSize = request.PageSize,
                SortColumn = request.SortBy,
                SortDirection = request.SortDirection == SortDirection.Descending ? DALTATO.ExtensionMethods.Paging.SortDirection.DESC : DALTATO.ExtensionMethods.Paging.SortDirection.ASC
            };
        }
    }
}

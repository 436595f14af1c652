// Stands in for the maker's DALTATO.ExtensionMethods.Paging.ToPagingResult: sorts by the requested column, if the type has it, and takes one page (of a DALTATO or an SST page request).
using System.Linq;
using System.Linq.Expressions;

namespace DALTATO.ExtensionMethods.Paging
{
    public static class PagingExtensions
    {
        public static PagingResult<T> ToPagingResult<T>(this IQueryable<T> query, PagingRequest request)
        {
            request ??= new PagingRequest();
            if (!string.IsNullOrEmpty(request.SortColumn) && typeof(T).GetProperty(request.SortColumn) != null)
            {
                var item = Expression.Parameter(typeof(T), "p");
                var key = Expression.Lambda(Expression.Property(item, request.SortColumn), item);
                string method = request.SortDirection == SortDirection.DESC ? "OrderByDescending" : "OrderBy";
                query = query.Provider.CreateQuery<T>(Expression.Call(typeof(Queryable), method, new[] { typeof(T), key.ReturnType }, query.Expression, Expression.Quote(key)));
            }
            return new PagingResult<T>
            {
                Count = query.Count(),
                Items = query.Skip((request.PageNumber - 1) * request.PageSize).Take(request.PageSize).ToList()
            };
        }

        /// <summary>As above, for a page asked in the SST framework's terms.</summary>
        public static PagingResult<T> ToPagingResult<T>(this IQueryable<T> query, SST.ExtensionMethods.Paging.PagingRequest request)
        {
            return query.ToPagingResult((PagingRequest)request);
        }

    }
}

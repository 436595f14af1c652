// Stands in for the maker's paging helper (SST.ExtensionMethods.Paging): ToPagingResult counts
// the matching rows, sorts them by the requested column and takes the requested page.
using System.Linq;
using System.Linq.Expressions;

namespace SST.ExtensionMethods.Paging
{
    public static class PagingExtensions
    {
        public static PagingResult<T> ToPagingResult<T>(this IQueryable<T> source, PagingRequest pagingRequest)
        {
            var result = new PagingResult<T> { Count = source.Count() };
            if (!string.IsNullOrEmpty(pagingRequest.SortBy))
            {
                var parameter = Expression.Parameter(typeof(T), "p");
                var property = Expression.PropertyOrField(parameter, pagingRequest.SortBy);
                string method = pagingRequest.SortDirection == SortDirection.Descending ? "OrderByDescending" : "OrderBy";
                source = source.Provider.CreateQuery<T>(Expression.Call(typeof(Queryable), method, new[] { typeof(T), property.Type },
                    source.Expression, Expression.Quote(Expression.Lambda(property, parameter))));
            }
            result.Items = source.Skip((pagingRequest.PageNumber - 1) * pagingRequest.PageSize).Take(pagingRequest.PageSize).ToList();
            return result;
        }
    }
}

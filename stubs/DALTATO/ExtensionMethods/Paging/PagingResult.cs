// Stands in for the maker's DALTATO.ExtensionMethods.Paging.PagingResult: one page of items and the count of all matches.
using System.Collections.Generic;

namespace DALTATO.ExtensionMethods.Paging
{
    public class PagingResult<T>
    {
        public List<T> Items { get; set; } = new List<T>();
        public int Count { get; set; }
    }
}

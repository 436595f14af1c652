// Stands in for the maker's paging result (SST.ExtensionMethods.Paging): the rows of one page and
// the count of all rows that matched.
using System.Collections.Generic;

namespace SST.ExtensionMethods.Paging
{
    public class PagingResult<T>
    {
        public List<T> Items { get; set; } = new List<T>();
        public int Count { get; set; }
    }
}

// Stands in for the maker's SharedKernel.Global.Resource.CommonRes: the common words that lists
// and lookups show.
namespace SharedKernel.Global.Resource
{
    public static class CommonRes
    {
        public static string From => "From";
        public static string To => "To";
    }
}

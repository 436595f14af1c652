// Stands in for the namespace SST.Tafqit, which the request services import but take nothing from: a
// namespace reaches another assembly only through a type, so it holds an empty internal one, that
// the import resolves.
namespace SST.Tafqit
{
    internal static class ImportedNamespace
    {
    }
}

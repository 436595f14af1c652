// Stands in for the namespace Common.Utilities.Lookup, which the request services import but take nothing from: a
// namespace reaches another assembly only through a type, so it holds an empty internal one, that
// the import resolves.
namespace Common.Utilities.Lookup
{
    internal static class ImportedNamespace
    {
    }
}

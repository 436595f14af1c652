// Stands in for the namespace SST.People.Shared, which the request services import but take nothing from: a
// namespace reaches another assembly only through a type, so it holds an empty internal one, that
// the import resolves.
namespace SST.People.Shared
{
    internal static class ImportedNamespace
    {
    }
}

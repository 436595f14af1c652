// Stands in for the maker's Logging namespace, which SyncWithPayRollRepo imports but takes nothing
// from: a namespace reaches another assembly only through a type, so it holds an empty internal
// one, that the import resolves.
namespace Logging
{
    internal static class ImportedNamespace
    {
    }
}

// Stands in for the maker's DALTATO.ArchitectureBase namespaces that SyncWithPayRollRepo imports
// but takes nothing from (DALTATO.ArchitectureBase, .DTOS, .Model): a namespace reaches another
// assembly only through a type, so each holds an empty internal one, that the imports resolve.
namespace DALTATO.ArchitectureBase.DTOS
{
    internal static class ImportedNamespace
    {
    }
}

namespace DALTATO.ArchitectureBase.Model
{
    internal static class ImportedNamespace
    {
    }
}

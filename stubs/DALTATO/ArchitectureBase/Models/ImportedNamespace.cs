// Stands in for the namespace DALTATO.ArchitectureBase.Models, which the request services import but take nothing from: a
// namespace reaches another assembly only through a type, so it holds an empty internal one, that
// the import resolves.
namespace DALTATO.ArchitectureBase.Models
{
    internal static class ImportedNamespace
    {
    }
}

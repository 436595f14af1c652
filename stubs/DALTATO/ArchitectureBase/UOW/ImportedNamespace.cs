// Stands in for the namespace DALTATO.ArchitectureBase.UOW, which the overtime request service imports but takes nothing
// from: a namespace reaches another assembly only through a type, so it holds an empty internal one,
// that the import resolves.
namespace DALTATO.ArchitectureBase.UOW
{
    internal static class ImportedNamespace
    {
    }
}

// Stands in for the namespace DALTATO.ArchitectureBase.Exceptions, which the overtime request service imports but takes nothing
// from (its NotExistException is DALTATO.Exceptions'): a namespace reaches another assembly only through a type, so it holds an
// empty internal one, that the import resolves.
namespace DALTATO.ArchitectureBase.Exceptions
{
    internal static class ImportedNamespace
    {
    }
}

// Stands in for the namespace DALTATO.Tafqit, which the request services import but take nothing from: a
// namespace reaches another assembly only through a type, so it holds an empty internal one, that
// the import resolves.
namespace DALTATO.Tafqit
{
    internal static class ImportedNamespace
    {
    }
}

// Stands in for the namespace DALTATO.Encryption, which the request services import but take nothing from yet: a
// namespace reaches another assembly only through a type, so it holds an empty internal one, that
// the import resolves.
namespace DALTATO.Encryption
{
    internal static class ImportedNamespace
    {
    }
}

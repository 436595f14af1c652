// Stands in for the namespace DALTATO.Firebase.FCM, which the request services import but take nothing from: a
// namespace reaches another assembly only through a type, so it holds an empty internal one, that
// the import resolves.
namespace DALTATO.Firebase.FCM
{
    internal static class ImportedNamespace
    {
    }
}

// Stands in for the namespace Firebase.Messaging, which the resignation service imports but takes nothing
// from: a namespace reaches another assembly only through a type, so it holds an empty internal one, that the import resolves.
namespace Firebase.Messaging
{
    internal static class ImportedNamespace
    {
    }
}

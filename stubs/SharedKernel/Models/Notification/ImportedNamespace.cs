// Stands in for the namespace SharedKernel.Models.Notification, which the resignation service imports but takes nothing
// from: a namespace reaches another assembly only through a type, so it holds an empty internal one, that the import resolves.
namespace SharedKernel.Models.Notification
{
    internal static class ImportedNamespace
    {
    }
}

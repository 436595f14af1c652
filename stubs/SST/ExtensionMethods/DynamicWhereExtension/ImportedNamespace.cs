// Stands in for the namespace SST.ExtensionMethods.DynamicWhereExtension, which the resignation service imports but takes nothing
// from: a namespace reaches another assembly only through a type, so it holds an empty internal one, that the import resolves.
namespace SST.ExtensionMethods.DynamicWhereExtension
{
    internal static class ImportedNamespace
    {
    }
}

// Stands in for the namespace RazorEngine.Configuration, which the request services import but take nothing from: a
// namespace reaches another assembly only through a type, so it holds an empty internal one, that
// the import resolves.
namespace RazorEngine.Configuration
{
    internal static class ImportedNamespace
    {
    }
}

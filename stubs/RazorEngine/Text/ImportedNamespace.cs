// Stands in for the namespace RazorEngine.Text, which the request services import but take nothing from: a
// namespace reaches another assembly only through a type, so it holds an empty internal one, that
// the import resolves.
namespace RazorEngine.Text
{
    internal static class ImportedNamespace
    {
    }
}

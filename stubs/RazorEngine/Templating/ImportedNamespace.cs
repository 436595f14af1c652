// Stands in for the namespace RazorEngine.Templating, which the request services import but take nothing from yet: a
// namespace reaches another assembly only through a type, so it holds an empty internal one, that
// the import resolves.
namespace RazorEngine.Templating
{
    internal static class ImportedNamespace
    {
    }
}

// Stands in for the namespace SharedKernel.Global.Extensions, which the request services import but take nothing from: a
// namespace reaches another assembly only through a type, so it holds an empty internal one, that
// the import resolves.
namespace SharedKernel.Global.Extensions
{
    internal static class ImportedNamespace
    {
    }
}

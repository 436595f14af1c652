// Stands in for the namespace SharedKernel.Global.Configurations, which the request services import but take nothing from: a
// namespace reaches another assembly only through a type, so it holds an empty internal one, that
// the import resolves.
namespace SharedKernel.Global.Configurations
{
    internal static class ImportedNamespace
    {
    }
}

// Stands in for the maker's DALTATO.ExtensionMethods namespace as SyncWithPayRollRepo imports it:
// the payroll sync calls none of its extension methods, and a namespace reaches another assembly
// only through a type, so this empty internal one lets the import resolve.
namespace DALTATO.ExtensionMethods
{
    internal static class SyncExtensions
    {
    }
}

// Stands in for the maker's Federxpress shipping client (DALTATO.Utilities.Services), whose nested
// types MasterRequestsAppService imports statically; nothing of it is called, and the shipping web
// service can't be reached here, so it holds nothing.
namespace DALTATO.Utilities.Services
{
    public static class Federxpress
    {
    }
}

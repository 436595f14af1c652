// Stands in for the maker's SST.Firebase.FirebaseConfiguration, whose nested types
// MasterRequestsAppService imports statically; nothing of it is called, so it holds nothing.
namespace SST.Firebase
{
    public static class FirebaseConfiguration
    {
    }
}

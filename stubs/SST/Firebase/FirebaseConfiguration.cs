// Stands in for the maker's push-notification settings (SST.Firebase.FirebaseConfiguration), whose
// nested types MasterRequestsAppService imports statically; nothing of it is called, and the push
// service can't be reached here, so it holds nothing.
namespace SST.Firebase
{
    public static class FirebaseConfiguration
    {
    }
}

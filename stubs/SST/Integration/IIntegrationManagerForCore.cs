// Stands in for the maker's integration manager contract (SST.Integration), the door to the
// maker's other systems that every controller receives.
namespace SST.Integration
{
    public interface IIntegrationManagerForCore
    {
    }
}

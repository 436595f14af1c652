// Stands in for the maker's integration manager (SST.Integration): the maker's other systems
// can't be reached here, so this plain stand-in only lets the controllers be built.
namespace SST.Integration
{
    public class IntegrationManagerForCore : IIntegrationManagerForCore
    {
    }
}

// Stands in for RazorEngine's template service contract.
namespace RazorEngine.Templating
{
    public interface IRazorEngineService
    {
        string RunCompile(string templateSource, string name, System.Type modelType, object model);
    }
}

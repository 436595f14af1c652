// Stands in for RazorEngine's Engine (no registry serves RazorEngine for .NET here): the shared
// template service, whose templates RazorLight compiles and renders.
using RazorEngine.Templating;

namespace RazorEngine
{
    public static class Engine
    {
        public static IRazorEngineService Razor { get; } = new RazorEngineService();
    }
}

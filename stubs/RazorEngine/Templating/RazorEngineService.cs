// Stands in for RazorEngine's template service: compiles a template (by its name, once) and renders
// it with a model, through RazorLight.
using RazorLight;
using System;

namespace RazorEngine.Templating
{
    public class RazorEngineService : IRazorEngineService
    {
        private readonly RazorLightEngine _engine = new RazorLightEngineBuilder()
            .UseNoProject()
            .UseMemoryCachingProvider()
            .Build();

        public string RunCompile(string templateSource, string name, Type modelType, object model)
        {
            return _engine.CompileRenderStringAsync(name, templateSource, model).GetAwaiter().GetResult();
        }
    }
}

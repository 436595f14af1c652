using RazorLight;
using System.Text.RegularExpressions;

namespace BLL.Workflow.Helper
{
    /// <summary>
    /// Renders the Razor e-mail and notification templates with a request's fields, and turns a
    /// rendered template into plain text.
    /// </summary>
    public static class TemplateExtensions
    {
        private static readonly RazorLightEngine Engine = new RazorLightEngineBuilder()
            .UseNoProject()
            .UseMemoryCachingProvider()
            .Build();

        /// <summary>The template rendered with the model (@Model.EmployeeName ...); null stays null.</summary>
        public static string RazorParse<T>(this string template, T model)
        {
            if (string.IsNullOrEmpty(template))
                return template;
            return Engine.CompileRenderStringAsync(template, template, model).GetAwaiter().GetResult();
        }

        /// <summary>The text without its HTML tags, with entities of spaces as spaces.</summary>
        public static string HTMLStripper(this string html)
        {
            if (string.IsNullOrEmpty(html))
                return html;
            return Regex.Replace(Regex.Replace(html, "<[^>]*>", string.Empty), "&nbsp;", " ").Trim();
        }
    }
}

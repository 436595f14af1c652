/*
 * Declares a configuration row: a string key and a string value, with an optional int category.
 */
namespace DAL.Workflow.Entities
{
    public class ConfigParameter
    {
        public string ConfigKey { get; set; }
        public string ConfigValue { get; set; }
        public int? ConfigCategory { get; set; }
    }
}

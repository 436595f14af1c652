using DAL.Workflow.Entities;
using System.Collections.Generic;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories;
using Microsoft.EntityFrameworkCore;
using System.Linq;

namespace DAL.Workflow.Repositories
{
    /// <summary>
    /// Reads the program's settings that are stored as ConfigParameter rows.
    /// </summary>
    public class ConfigParametersRepo : IConfigParametersRepo
    {
        private readonly WorkflowContext _context;

        public ConfigParametersRepo(WorkflowContext context)
        {
            _context = context;
        }

        /// <summary>
        /// The stored value of the key, or null when no row has it.
        /// </summary>
        public object GetConfigParameterValueByKey(string key)
        {
            return _context.ConfigParameters.Where(p => p.ConfigKey == key).Select(p => p.ConfigValue).FirstOrDefault();
        }

        /// <summary>
        /// The rows of the given keys (those that exist).
        /// </summary>
        public List<ConfigParameter> GetByIdz(List<string> keys)
        {
            return _context.ConfigParameters.AsNoTracking().Where(p => keys.Contains(p.ConfigKey)).ToList();
        }
    }
}

/*
 * Reads config parameters, either one value by key, typed as object so the caller casts it, or
 * several by a key list.
 */
using DAL.Workflow.Entities;
using System.Collections.Generic;

namespace DAL.Workflow.IRepositories
{
    public interface IConfigParametersRepo
    {
        object GetConfigParameterValueByKey(string key);
        List<ConfigParameter> GetByIdz(List<string> keys);
    }
}

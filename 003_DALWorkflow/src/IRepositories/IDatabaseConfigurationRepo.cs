/*
 * Declares schema upkeep steps: create the updates table, list applied update numbers, run a
 * script or query, and record an update number with its date.
 */
using System;
using System.Collections.Generic;

namespace DAL.Workflow.IRepositories
{
    public interface IDatabaseConfigurationRepo
    {
        void CreateConfigurationUpdatesTable();
        List<short> GetConfigurationUpdateNumbers();
        void ExecuteFile(string script);
        void UpdateDatabase(string query);
        void SaveConfigurationUpdate(short configurationNo, DateTime configurationDate);
    }
}

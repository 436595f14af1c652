// Stands in for the maker's audit log server, which can't be had here: the rows a save changed,
// with who changed them, are written to the trace listeners.
using System.Collections.Generic;
using System.Diagnostics;

namespace Logging
{
    public static class AuditLog
    {
        public static void Write(int actionBy, int menuCode, string winUserName, List<AuditDataModel> data)
        {
            foreach (AuditDataModel row in data)
                Trace.WriteLine($"audit: user {actionBy} ({winUserName}), menu {menuCode}: {row.Action} {row.TableName} {row.KeyValues} {row.OldValues} -> {row.NewValues}");
        }
    }
}

// Stands in for the maker's Logging framework's audit entry: what was saved (table, key, action),
// by whom and when, which the unit of work hands on to the audit log.
using System;

namespace Logging
{
    public class AuditDataModel
    {
        public string TableName { get; set; }
        public string KeyValue { get; set; }
        public string Action { get; set; }
        public int ActionBy { get; set; }
        public DateTime ActionDate { get; set; }
        public string KeyValues { get; set; }
        public string OldValues { get; set; }
        public string NewValues { get; set; }
    }
}

// Stands in for the maker's Logging.AuditDataModel: one row that a save changed (its table, key,
// the action and the values before and after), as the audit log records it.
namespace Logging
{
    public class AuditDataModel
    {
        public string TableName { get; set; }
        public string Action { get; set; }
        public string KeyValues { get; set; }
        public string OldValues { get; set; }
        public string NewValues { get; set; }
    }
}

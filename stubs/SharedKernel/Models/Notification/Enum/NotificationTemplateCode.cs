// Stands in for the maker's SharedKernel.Models.Notification.Enum.NotificationTemplateCode: the
// mobile notification types (NotificationTemplates.NotificationTypeCode) of a new request and of a
// cancellation request. The numbers must match the production rows.
namespace SharedKernel.Models.Notification.Enum
{
    public enum NotificationTemplateCode
    {
        NewEmployeeRequest = 301,
        CancelRequest = 302
    }
}

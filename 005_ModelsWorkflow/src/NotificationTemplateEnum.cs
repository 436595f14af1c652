namespace Models.Workflow
{
    /// <summary>
    /// Mobile notification templates by the event they tell of.
    /// </summary>
    public enum NotificationTemplateEnum
    {
        NewRequest = 1,
        CancelRequest = 2
    }
}

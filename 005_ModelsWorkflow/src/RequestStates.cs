namespace Models.Workflow
{
    /// <summary>
    /// The state a request has just reached, as a notification's TemplateStatus carries it; the
    /// values other than Transferred are those of EmailAndNotificationTemplateStatus for the same
    /// state (resent, rejected, returned, finished), and any other value is a new request.
    /// </summary>
    public static class RequestStates
    {
        public const byte SendChangesRequested = (byte)EmailAndNotificationTemplateStatus.Resent;
        public const byte Rejected = (byte)EmailAndNotificationTemplateStatus.Rejected;
        public const byte ReturnedForCompletion = (byte)EmailAndNotificationTemplateStatus.Backwarded;
        public const byte Dispatched = (byte)EmailAndNotificationTemplateStatus.Finished;
        public const byte Transferred = 7;
    }
}

namespace BLL.Workflow.Constants
{
    /// <summary>
    /// Codes and config keys of the vacation request service, imported with using static.
    /// </summary>
    public static class EnumsData
    {
        /// <summary>Request type ids (WF_RequestType).</summary>
        public static class RequestTypes
        {
            public const int CombinedVacationsRequest = 11;
        }

        /// <summary>Privilege ids that the vacation service checks.</summary>
        public static class PrivilegeCodes
        {
            public const int ContinuingVacationChangeWorkFlow = 1134;
        }

        /// <summary>Config keys (ConfigParameters) of the vacation requests, read by name.</summary>
        public enum KeysConfigParameters
        {
            WF_FollowUpRequests,
            Wf_HideReplacementEmployee,
            WFReplacementApprove,
            AlternateReceiveEmail,
            WFWorkByVacationTracks,
            WFAllowMultipleVacationRequest,
            VacCheckCalculationWays,
            VacOverlappingVacation,
            VacBalanceCalcPeriod,
            MinVacationEndBeforeResidenceExpiryDays
        }

        /// <summary>Whom a request is made for.</summary>
        public enum RequestEmpResponseType
        {
            Employee = 1
        }

        /// <summary>The kinds of a user's notifications.</summary>
        public enum UserNotificationTypes
        {
            RequestNotification = 1
        }
    }
}

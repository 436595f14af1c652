namespace Models.Workflow.Resource
{
    /// <summary>
    /// Messages shared by the workflow requests and their basic data.
    /// </summary>
    public static class WorkflowCommonRes
    {
        public static string MsgTaskCodeUsedWithAnotherTask => "This task code is already used by another task.";
        public static string MsgDepartmentNotValid => "The department is not valid.";
        public static string MsgPositionNotValid => "The position is not valid.";
        public static string TaskCodeRequired => "The task code is required.";
        public static string MsgCantDeleteRequestHaveAction => "The request cannot be deleted: it has been acted on, or you did not add it.";
        public static string MsgCantEditRequestHaveAction => "The request cannot be edited: it has been acted on, or you did not add it.";
        public static string MsgCantAddRequestForThisEmployee => "You cannot add a request for this employee.";
        public static string HelpdeskTypeBugLabel => "Bug";
        public static string HelpdeskTypeTaskLabel => "Task";
        public static string HelpdeskStatusOpenLabel => "Open";
        public static string HelpdeskStatusInProgressLabel => "In progress";
        public static string HelpdeskStatusWaitingPublishLabel => "Waiting to be published";
        public static string HelpdeskStatusClosedLabel => "Closed";
        public static string HelpdeskStatusRejectedLabel => "Rejected";
        public static string MsgEmployeeTrackNotExist => "No track is set for the employee.";
        public static string DayLabel => " days";
    }
}

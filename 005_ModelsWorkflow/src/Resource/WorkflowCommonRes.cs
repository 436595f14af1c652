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
        public static string MsgCantDeleteRequestHaveAction => "The request cannot be deleted: it has been signed, or it was not added by you.";
        public static string MsgCantEditRequestHaveAction => "The request cannot be edited: it has been signed, or it was not added by you.";
        public static string MsgCantAddRequestForThisEmployee => "You cannot add a request for this employee.";
        public static string TimePermissionCodeTrackValidation => "The requests of one list must follow the same track.";
        public static string TrackCodeRequired => "No track is set for this employee and request type.";
        public static string AttachmentMandatory => "An attachment is required.";
        public static string MsgTrackNotValidWithRequestType => "The track does not belong to this employee and request type.";
        public static string MsgRequestMustBeSubmittedBeforeDate => "The request must be submitted before {0}.";
        public static string MsgRequestMustBeSubmittedAfterDate => "The request must be submitted after {0}.";
        public static string MsgPeriodClosed => "The period of this request is closed.";
    }
}

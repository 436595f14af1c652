/*
 * Gathers fixed English texts shared by the workflow services: validation messages for tracks,
 * periods, signatures and request ownership, plus display labels for helpdesk types and statuses;
 * the entries holding {0} must go through string.Format before they are shown.
 */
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
        /// <summary>
        /// One message covers two cases, a request already acted on or one the user did not add;
        /// MsgCantEditRequestHaveAction mirrors it for editing.
        /// </summary>
        public static string MsgCantDeleteRequestHaveAction => "The request cannot be deleted: it has been acted on, or you did not add it.";
        public static string MsgCantEditRequestHaveAction => "The request cannot be edited: it has been acted on, or you did not add it.";
        public static string MsgCantAddRequestForThisEmployee => "You cannot add a request for this employee.";
        /// <summary>
        /// Helpdesk labels: two types (bug, task) and five statuses, running from open through in
        /// progress, waiting to be published and closed to rejected.
        /// </summary>
        public static string HelpdeskTypeBugLabel => "Bug";
        public static string HelpdeskTypeTaskLabel => "Task";
        public static string HelpdeskStatusOpenLabel => "Open";
        public static string HelpdeskStatusInProgressLabel => "In progress";
        public static string HelpdeskStatusWaitingPublishLabel => "Waiting to be published";
        public static string HelpdeskStatusClosedLabel => "Closed";
        public static string HelpdeskStatusRejectedLabel => "Rejected";
        public static string MsgEmployeeTrackNotExist => "No track is set for the employee.";
        /// <summary>
        /// Starts with a space so it can follow a number directly: 3 followed by DayLabel reads "3
        /// days".
        /// </summary>
        public static string DayLabel => " days";
        public static string TimePermissionCodeTrackValidation => "The requests of one list must follow the same track.";
        public static string TrackCodeRequired => "No track is set for this employee and request type.";
        public static string AttachmentMandatory => "An attachment is required.";
        public static string MsgTrackNotValidWithRequestType => "The track does not belong to this employee and request type.";
        /// <summary>
        /// {0} takes the date limit, both here and in the message after.
        /// </summary>
        public static string MsgRequestMustBeSubmittedBeforeDate => "The request must be submitted before {0}.";
        public static string MsgRequestMustBeSubmittedAfterDate => "The request must be submitted after {0}.";
        public static string MsgPeriodClosed => "The period of this request is closed.";
        /// <summary>
        /// {0} takes the start of the open period, shown when the request date lies in a closed
        /// period.
        /// </summary>
        public static string MsgRequestDateInClosedPeriod => "The request date is in a closed period: the open period starts on {0}.";
        /// <summary>
        /// Refusing, approving and sending back each have their own comment-required message.
        /// </summary>
        public static string MsgSignatureRefusedComentMandatory => "A comment is required to refuse.";
        public static string MsgSignatureApprovedComentMandatory => "A comment is required to approve.";
        public static string SignatureCommentInverseRequired => "A comment is required to send the request back.";
        /// <summary>
        /// Three separate signature refusals: already acted on, not yet this signature's turn (see
        /// Turn of WfMasterRequestsSignatureDto), or pending on another user.
        /// </summary>
        public static string SignatureActionTaken => "This signature has already been acted on.";
        public static string SignatureNotPendingYourTurn => "This signature is not your turn yet.";
        public static string SignatureNotPendingInThisUser => "This signature is not pending on you.";
        public static string MsgCantSaveSignatureBecauseSendEmailAfterTrackToUserTypeNotExist => "The signature cannot be saved: a user to tell after the track does not exist.";
        public static string MsgHaveConflictWithVacation => "The employee has a vacation on this date.";
        public static string MsgCanNotAddRequestForAnotherEmployee => "You can only add this request for yourself.";
        public static string TermsAndConditionsReadRequired => "The terms and conditions must be read.";
    }
}

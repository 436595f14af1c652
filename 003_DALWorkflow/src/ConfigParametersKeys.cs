/*
 * Names the keys of configuration rows read through the query template below. Each constant holds
 * the exact ConfigKey text, and formatting the template with one of them selects that row's
 * ConfigValue. Most names match their key text but several do not, so the string, not the constant
 * name, decides which row is read. Being const, every value is compiled into each referencing
 * assembly, so a changed value reaches other assemblies only once they are rebuilt.
 */
namespace DAL.Workflow
{
    public static class ConfigParametersKeys
    {
        /// <summary>
        /// Composite format string where {0} takes a key; string.Format with WFGuarantor gives
        /// SELECT ConfigValue FROM ConfigParameter WHERE ConfigKey='WFGuarantor'. The key lands
        /// between single quotes as literal text, and only one column is selected, so a scalar read
        /// returns the first matching row's value, or null when no row has that key.
        /// </summary>
        public const string QueryGetConfigParameterValueByKey = "SELECT ConfigValue FROM ConfigParameter WHERE ConfigKey='{0}'";
        //Common
        public const string BackToWorkRequestIsAttachmentMandatory =
            "BackToWorkRequestIsAttachmentMandatory";

        //Workflow
        public const string WFAllowDoMultiSignatureForSameRequest =
            "WFAllowDoMultiSignatureForSameRequest";

        public const string WFAllUserMustApprove=
            "WFAllUserMustApprove";

        public const string WFStartPeriodTransaction =
            "WFStartPeriodTransaction";

        public const string WFAllowAddProjectAndOutFingerPrint =
            "WFAllowAddProjectAndOutFingerPrint";

        public const string WFRequireActiveUserForPenaltyApproval =
            "WFRequireActiveUserForPenaltyApproval";

        public const string WFCheckEligibilityBeforeCompensationRequest =
            "WFCheckEligibilityBeforeCompensationRequest";

        public const string WFNumberOfRequestedPerMonth =
            "WFNumberOfRequestedPerMonth";

        public const string WfRequestDateDependentOnFinancialEffectsMonth =
            "WfRequestDateDependentOnFinancialEffectsMonth";

        public const string WFPermissionMissionNo =
            "WFPermissionMissionNo";

        public const string WFPermissionCalcMinute =
            "WFPermissionCalcMinute";

        public const string WFPermissionFlexibleMaxMinMinute =
            "WFPermissionFlexibleMaxMinMinute";

        public const string Wf_CheckDuplicatePermissionRequestInDate =
            "Wf_CheckDuplicatePermissionRequestInDate";

        public const string WFDailyWorkingHours =
            "WFDailyWorkingHours";

        public const string WFWorkedAzure =
            "WFWorkedAzure";
        /// <summary>
        /// Name and key differ: formatting the template with this constant queries
        /// ConfigKey='Wf_AssignmentReqContractWithOutAmount', so the row must carry that text, not
        /// one spelled like the constant name.
        /// </summary>
        public const string WFContractWithOutAmount =
            "Wf_AssignmentReqContractWithOutAmount";

        /// <summary>
        /// The key has an underscore after WF that the constant name lacks:
        /// WF_AddSalaryAdvanceRequest.
        /// </summary>
        public const string WFAddSalaryAdvanceRequest =
            "WF_AddSalaryAdvanceRequest";

        public const string WFHirarchyTypeRealated =
            "WFHirarchyTypeRealated";


        //Traking

        public const string WFVacationReplacementEmployeeRequired =
            "WFVacationReplacementEmployeeRequired";
        public const string WFWorkByVacationTracks =
            "WFWorkByVacationTracks";


        public const string WFDeductDayOffInsideVacationWhenSplitVacation =
            "WFDeductDayOffInsideVacationWhenSplitVacation";

        public const string WFDeductHoliDayInsideVacationWhenSplitVacation =
            "WFDeductHoliDayInsideVacationWhenSplitVacation";

        public const string WFMonthOfEndYear =
            "WFMonthOfEndYear";

        /// <summary>
        /// The key text inserts an underscore after Wf, reading
        /// Wf_DisplayVacationsBalanceDependsOnStartEndPeriod.
        /// </summary>
        public const string WfDisplayVacationsBalanceDependsOnStartEndPeriod =
            "Wf_DisplayVacationsBalanceDependsOnStartEndPeriod";

        public const string VacIgnorePlacementVacationBalance =
            "VacIgnorePlacementVacationBalance";

        /// <summary>
        /// This key and the Dayoff, Holiday and Other variants below are four separate keys, so
        /// each is read from its own row and setting one leaves the others unchanged.
        /// </summary>
        public const string VacBalanceCalcPeriod =
            "VacBalanceCalcPeriod";
        public const string MinVacationEndBeforeResidenceExpiryDays =
            "MinVacationEndBeforeResidenceExpiryDays";
        public const string VacDayoffBalanceCalcPeriod =
            "VacDayoffBalanceCalcPeriod";
        public const string VacHolidayBalanceCalcPeriod =
            "VacHolidayBalanceCalcPeriod";

        public const string VacOtherBalanceCalcPeriod =
            "VacOtherBalanceCalcPeriod";

        public const string WFAllowMultipleVacationRequest =
            "WFAllowMultipleVacationRequest";

        public const string VacCheckCalculationWays =
            "VacCheckCalculationWays";

        public const string WFShowEstimatedBalance =
            "WFShowEstimatedBalance";

        /// <summary>
        /// WFDayoffVacationCode and WFHolidayVacationCode are independent keys with parallel names;
        /// each lookup returns only its own row's value.
        /// </summary>
        public const string WFDayoffVacationCode =
            "WFDayoffVacationCode";

        public const string WFHolidayVacationCode =
            "WFHolidayVacationCode";

        public const string WFSplitVacationAddDayOff =
            "WFSplitVacationAddDayOff";

        public const string WFSplitVacationAddHoliday =
            "WFSplitVacationAddHoliday";

        public const string VacCheckEmpHaveFingerprint =
            "VacCheckEmpHaveFingerprint";

        public const string VacCompensationDateRequired =
            "VacCompensationDateRequired";

        /// <summary>
        /// The key carries a Wf_ prefix missing from the constant name, so the row it reads is
        /// Wf_CompensationBalanceDeduction.
        /// </summary>
        public const string CompensationBalanceDeduction =
            "Wf_CompensationBalanceDeduction";

        /// <summary>
        /// The key ends in Balances, one letter longer than the constant name; the lookup uses the
        /// plural text WFCompensationReducedBalances.
        /// </summary>
        public const string WFCompensationReducedBalance =
            "WFCompensationReducedBalances";

        public const string WFVacationBalanceSource =
            "WFVacationBalanceSource";

        public const string WFDiscountDayOffAndHolidayFromAnuual =
            "WFDiscountDayOffAndHolidayFromAnuual";


        public const string WFReplacementApprove =
            "WFReplacementApprove";

        public const string Wf_HideReplacementEmployee =
            "Wf_HideReplacementEmployee";


        public const string VacOverlappingVacation =
            "VacOverlappingVacation";

        public const string VacEmployeeReplacement =
            "VacEmployeeReplacement";

        public const string LocationManadatory =
            "LocationManadatory";

        public const string WFNewEmployeesRequestStaffReplacementsIsActiveOnly =
            "WFNewEmployeesRequestStaffReplacementsIsActiveOnly";
        public const string WFPermissionRequestReasonRequired =
            "WFPermissionRequestReasonRequired";
        public const string WFPermissionMaxHour =
            "WFPermissionMaxHour";

        public const string WFDisplayEmployeeFinancialPrivilege =
            "WFDisplayEmployeeFinancialPrivilege";

        public const string WF_DependOnTheTotalVacationsBalance =
            "WF_DependOnTheTotalVacationsBalance";
        /// <summary>
        /// WFSelectLoanRequestDay and WFLoanRequestDay differ only by the word Select and are read
        /// as two distinct keys.
        /// </summary>
        public const string WFSelectLoanRequestDay = "WFSelectLoanRequestDay";
        public const string WFLoanRequestDay = "WFLoanRequestDay";
        public const string WFGuarantor = "WFGuarantor";


        public const string SyncYear = "SyncYear";


        public const string WorkBySeason = "WorkBySeason";

        public const string WFMethodOFCalculateOvertime =
            "WFMethodOFCalculateOvertime";

        public const string WFOverTimeCountPerDay =
            "WFOverTimeCountPerDay";

        public const string WFDisplayOverTimeRequestToDate =
            "WFDisplayOverTimeRequestToDate";

        public const string WfCalculateOvertimeBeforeShift =
            "WfCalculateOvertimeBeforeShift";

        public const string WFDependsOnTheMonthOfClosure =
            "WFDependsOnTheMonthOfClosure";

        public const string WFIsOvertimeRequestNeedSectionApproval =
            "WFIsOvertimeRequestNeedSectionApproval";

        public const string WFOverTimeFinalRequired =
            "WFOverTimeFinalRequired";
        public const string WFEmployeeEmailIsNotEditable =
            "WFEmployeeEmailIsNotEditable";


        public const string SyncPermissionNeedApprove =
            "SyncPermissionNeedApprove";

        public const string SyncUsedWebTransaction =
            "SyncUsedWebTransaction";

        public const string SyncOverTimeCalculateNumber =
            "SyncOverTimeCalculateNumber";
        public const string WFStopSalary =
            "WFStopSalary";

        public const string WFChangeOvertimeTrack =
            "WFChangeOvertimeTrack";

        public const string WFOverTimeHoursCountForChangeTrack =
            "WFOverTimeHoursCountForChangeTrack";

        public const string ReadTimeAttandancePayRoll =
            "ReadTimeAttandancePayRoll";

        /// <summary>
        /// The minimum and maximum overtime keys are separate rows; nothing here ties their values
        /// together.
        /// </summary>
        public const string WFMinOverTimeHoursCount =
            "WFMinOverTimeHoursCount";

        public const string WFMaxOverTimeHoursCount =
            "WFMaxOverTimeHoursCount";

        public const string WFOvertimeFinalDontExceedMaxOverTime =
            "WFOvertimeFinalDontExceedMaxOverTime";

        public const string WFOverTimeNumberShiftHours =
            "WFOverTimeNumberShiftHours";

        public const string WFOvertimeTable = "WFOvertimeTable";
        public const string WFMonthelyWorkingDays = 
            "WFMonthelyWorkingDays";
        public const string WFCalloutOverTimeTypeCode =
            "WFCalloutOverTimeTypeCode";
        public const string WFOvertimeRelatedIsToVacation =
            "WFOvertimeRelatedIsToVacation";

        public const string WFOvertimeRelatedToVacationCode =
            "WFOvertimeRelatedToVacationCode";

        public const string WFCanShowCost =
            "WFCanShowCost";

        public const string NumberOfCalculation =
            "NumberOfCalculation";

        public const string WFMaximumPenaltiesPerMonth =
            "WFMaximumPenaltiesPerMonth";


        public const string WFPenaltyRepeatDuration =
            "WFPenaltyRepeatDuration";
        public const string WFCalculatePenalitesCountForCategory =
            "WFCalculatePenalitesCountForCategory";

        public const string WFCheckDayOffDependOn =
            "WFCheckDayOffDependOn";
        public const string WFDeleteSignatureAndAddInRequestModified = "WFDeleteSignatureAndAddInRequestModified";
        public const string Rec_WorkByCentralRecruitment = "Rec_WorkByCentralRecruitment";
        public const string WFNewEmployeesCheckIsOverBudget = "WFNewEmployeesCheckIsOverBudget";
        /// <summary>
        /// The next key extends this one's text with foreignUser, but the template compares with =,
        /// so a lookup of either never returns the other's row.
        /// </summary>
        public const string WFMustRequestBeforeDays = "WFMustRequestBeforeDays";
        public const string WFMustRequestBeforeDaysforeignUser = "WFMustRequestBeforeDaysforeignUser";


        public const string WFResignationAddDisclaimerRequest =
            "WFResignationAddDisclaimerRequest";
        public const string RemoveDecimalPointVacation = "RemoveDecimalPointVacation";

        public const string WFCompensationCommentMandatory =
            "WFCompensationCommentMandatory";

        public const string WFHideCostCenterCompensationRequest =
            "WFHideCostCenterCompensationRequest";

        /// <summary>
        /// The key text starts with WF, which the constant name drops:
        /// WFSyncPenaltyRequestToPenaltyRequest.
        /// </summary>
        public const string SyncPenaltyRequestToPenaltyRequest =
            "WFSyncPenaltyRequestToPenaltyRequest";

        public const string WFPlacementOvertimeFinalHoursToShifthours =
          "WFPlacementOvertimeFinalHoursToShifthours";

        public const string WFOvertimeFinalFromTimeAttandanceOnly =
          "WFOvertimeFinalFromTimeAttandanceOnly";

        public const string WFHaveDisclaimer =
            "WFHaveDisclaimer";

        /// <summary>
        /// The key uses WF_ where the constant name has WF, giving
        /// WF_ViewInsteadOFTimeSignAndForPartNo.
        /// </summary>
        public const string WFViewInsteadOFTimeSignAndForPartNo =
            "WF_ViewInsteadOFTimeSignAndForPartNo";

        public const string WFPermissionHideIsNextDay =
            "WFPermissionHideIsNextDay";

        public const string WFAirTicketRequired =
            "WFAirTicketRequired";

        public const string WFSalaryAdvanceRequired =
            "WFSalaryAdvanceRequired";

        public const string HideFinalConsumptionAndSettlementBalance =
            "HideFinalConsumptionAndSettlementBalance";

        /// <summary>
        /// Refers to WFAllowMultipleVacationRequest instead of repeating the literal, so both names
        /// compile to the same string and read the same row; changing that constant's value moves
        /// this one with it.
        /// </summary>
        public const string AllowMultipleVacation =
            WFAllowMultipleVacationRequest;

        /// <summary>
        /// Same alias pattern: HideReplacementEmployee and Wf_HideReplacementEmployee always
        /// resolve to the identical key text.
        /// </summary>
        public const string HideReplacementEmployee =
            Wf_HideReplacementEmployee;


        public const string WFVisaRequired =
            "WFVisaRequired";

        public const string WFAttachmentMandatory =
            "WFAttachmentMandatory";

        public const string WFCanEditTravelDirection =
            "WFCanEditTravelDirection";

        public const string AttendDisplayResignationEmployee =
            "AttendDisplayResignationEmployee";

        public const string WFMinAirTicketOffersCount =
            "WFMinAirTicketOffersCount";

        public const string WFDaysNumDisclaimerBeforResignationDate =
            "WFDaysNumDisclaimerBeforResignationDate";

        public const string WFPromotionShowConfirmedApproval =
            "WFPromotionShowConfirmedApproval";

        public const string AlternateReceiveEmail =
            "AlternateReceiveEmail";

        /// <summary>
        /// The key adds a WF_ prefix, so the row read is WF_FollowUpRequests.
        /// </summary>
        public const string FollowUpRequests =
            "WF_FollowUpRequests";
        public const string WFNumberMonthsAppointment =
            "WFNumberMonthsAppointment";
        public const string WFPromotionCheckIsOverBudget =
           "WFPromotionCheckIsOverBudget";

        public const string RedirectLinkText =
            "RedirectLinkText";
        public const string CanAddEmployeesForFingerArea = "CanAddEmployeesForFingerArea";
        public const string WorkByOfflineFingerPrint = "WorkByOfflineFingerPrint";
        public const string FingerPrintDateTimeFromServer = 
            "FingerPrintDateTimeFromServer";
        public const string CheckWifiNetworkName =
            "CheckWifiNetworkName";
        /// <summary>
        /// The Academic...ReqIsApplyDuplicate keys share one pattern, and each name matches its key
        /// text except the Co-Extra one.
        /// </summary>
        public const string AcademicResearchProfileReqIsApplyDuplicate =
          "AcademicResearchProfileReqIsApplyDuplicate";
        public const string AcademicPublicationReqIsApplyDuplicate =
            "AcademicPublicationReqIsApplyDuplicate";
        public const string AcademicScientificReqIsApplyDuplicate =
            "AcademicScientificReqIsApplyDuplicate";
        public const string AcademicCommitteeReqIsApplyDuplicate =
            "AcademicCommitteeReqIsApplyDuplicate";
        public const string AcademicProfDevCommunityServiceReqIsApplyDuplicate =
            "AcademicProfDevCommunityServiceReqIsApplyDuplicate";
        public const string AcademicAwardReqIsApplyDuplicate =
         "AcademicAwardReqIsApplyDuplicate";
        public const string AcademicSponserReqIsApplyDuplicate =
            "AcademicSponserReqIsApplyDuplicate";
        /// <summary>
        /// The key contains a hyphen, AcademicCo-ExtraReqIsApplyDuplicate, which a C# identifier
        /// cannot hold; the constant name omits it while the lookup still uses the hyphenated text.
        /// </summary>
        public const string AcademicCoExtraReqIsApplyDuplicate =
            "AcademicCo-ExtraReqIsApplyDuplicate";
        public const string AcademicPGSupervisioReqIsApplyDuplicate =
            "AcademicPGSupervisioReqIsApplyDuplicate";
        public const string AcademicStructuralInstCapBReqIsApplyDuplicate =
            "AcademicStructuralInstCapBReqIsApplyDuplicate";

        public const string AcademicScholarshipReqIsApplyDuplicate =
            "AcademicScholarshipReqIsApplyDuplicate";
        /// <summary>
        /// The key adds a WF_ prefix: WF_MonthlyEffectsEmployeesWithDiffAmount.
        /// </summary>
        public const string MonthlyEffectsEmployeesWithDiffAmount =
            "WF_MonthlyEffectsEmployeesWithDiffAmount";
        /// <summary>
        /// The key likewise adds WF_, reading WF_SaveChangeMonthlyEffectsRequest.
        /// </summary>
        public const string SaveChangeMonthlyEffectsRequest =
            "WF_SaveChangeMonthlyEffectsRequest";
        
        public const string WhatsAppAlternateMobileNumber = "WhatsAppAlternateMobileNumber";


        public const string SendWhatsAppMessageSetting = "SendWhatsAppMessageSetting";

        public const string ClosingTransactionNumber = "ClosingTransactionNumber";

        /// <summary>
        /// The key adds a Wf_ prefix: Wf_TimeSheetMonthlyEffectHaveSameCalculatedBy.
        /// </summary>
        public const string TimeSheetMonthlyEffectHaveSameCalculatedBy = "Wf_TimeSheetMonthlyEffectHaveSameCalculatedBy";

        public const string IntegrateWFWithRecruitment = "IntegrateWFWithRecruitment";

        public const string WFNewHireContractDataRequired = "WFNewHireContractDataRequired";

        public const string WFNewHireDisplayDocumentsTab = "WFNewHireDisplayDocumentsTab";

        public const string WFTrackAdministrativeStructureRequest = "WFTrackAdministrativeStructureRequest";

        public const string WFNewEmpRequestTrackByOrgStruct = "WFNewEmpRequestTrackByOrgStruct";

        /// <summary>
        /// Shares its name with the AddOrganizationStructureFrom enum in this namespace. The names
        /// do not clash because this one is a member of ConfigParametersKeys and is reached as
        /// ConfigParametersKeys.AddOrganizationStructureFrom.
        /// </summary>
        public const string AddOrganizationStructureFrom = "AddOrganizationStructureFrom";
        public const string WorkByPort465 = "WorkByPort465";
        public const string WFGetNextEmployeeCodeFromEmployee = "WFGetNextEmployeeCodeFromEmployee";
        public const string WFShowAnnualBalance = "WFShowAnnualBalance";
        public const string WFShowDayoffBalance = "WFShowDayoffBalance";
        public const string WFShowHolidayBalance = "WFShowHolidayBalance";
        /// <summary>
        /// Unlike the three keys above, this one reads WFVacShow rather than WFShow, and the key
        /// text matches that name exactly.
        /// </summary>
        public const string WFVacShowOtherBalance = "WFVacShowOtherBalance";
        public const string WFVacationRequestAttachment = "WFVacationRequestAttachment";

        public const string WfOnlyEmployeeAddResignationRequest =
            "WfOnlyEmployeeAddResignationRequest";

        public const string DisplayEmployeeTitle =
            "DisplayEmployeeTitle";
        public const string DisplayEmployeeShortName =
            "DisplayEmployeeShortName";
        public const string WF_ViewLoanInstallmentHistory =
            "WF_ViewLoanInstallmentHistory";
        public const string WfVacMaxDaysDisclaimerDate =
            "WfVacMaxDaysDisclaimerDate";

        public const string WFNewHireAddTasksForNewEmployees =
            "WFNewHireAddTasksForNewEmployees";

        public const string WFShowHijriDate = "WFShowHijriDate";
    }
}

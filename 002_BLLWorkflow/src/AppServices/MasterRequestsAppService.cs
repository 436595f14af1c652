/*
 * Builds the ordered approval signature rows for a workflow master request from the steps of its
 * track and returns the people to notify. Each method fills in a missing requester employee code
 * from the creating or modifying user. It then resolves and validates the first signer and any
 * delegate, and walks the later track steps. Mandatory steps with no usable or active user throw,
 * while skippable steps whose user resolves to null or is inactive get no row. The methods differ
 * in who signs first and how step numbers are assigned. When at least one row was built, the rows
 * replace the entity's signature collection and are saved through the master request repository.
 */
using DAL.Workflow;
using System;
using System.Collections.Generic;
using System.Linq;
using DALTATO.Firebase.FCM;
using Logging;
using DAL.Workflow.Entities;
using DALTATO.Exceptions;
using DALTATO.Encryption;
using Common.Utilities.Lookup;
using Models.Workflow.Resource;
using DALTATO.Utilities;
using DALTATO.ArchitectureBase.Models;
using BLL.Workflow._IAppServices;
using Models.Workflow;
using AutoMapper;
using DAL.Workflow.IRepositories;
using BLL.Workflow.Utilities;
using System.Net.Mail;
using EASendMail;
using DALTATO.Utilities.Services;
using Common.Utilities;
using Models.Workflow.CustomModels;
using System.Security;
using System.Net.Http;
using Newtonsoft;
using Newtonsoft.Json;
using static DALTATO.Utilities.Services.Federxpress;
using System.Net.Http.Headers;
using static Models.Workflow.CustomModels.aramexModels;
using Microsoft.AspNetCore.Http;
using Dapper;
using System.Data;
using System.Data.Common;
using BLL.Workflow.Sams.Integration.Component;
using EPPlus;
using Models.Workflow.Reports.EmployeeTraining;
using Newtonsoft.Json.Linq;
using BLL.Workflow.Files.Utilities;
using RestSharp;
using DAL.Workflow.Entities.Reports;
using Microsoft.EntityFrameworkCore;
using System.Security.Cryptography;
using RazorEngine;
using RazorEngine.Templating;
using RazorEngine.Configuration;
using RazorEngine.Text;
using Azure.Storage.Files.Shares;


using BLL.Workflow.Reports;
using DAL.Workflow.Entities.Reports.InLine;
using BLL.Workflow.Sams.Integration.Component.DTOs.Courses;

namespace BLL.Workflow.AppServices
{
	public partial class MasterRequestsAppService : WFCommonRequestFunctions, IMasterRequestsAppService, ILogData
	{
		/// <summary>
		/// Variant in which the requester is never added as a signer of their own request. The
		/// first row goes to whoever is first left once requester, missing and inactive users are
		/// removed. The returned list is the same object as the out parameter.
		/// </summary>
		public List<EmployeeDto> SaveRenewContractRequestSignatures(WfMasterRequest entity, bool isAdd, out List<EmployeeDto> lstMailAddresses, string hirarchyCode = "", string otherSectionCode = "")
		{
			// The configuration flag lets an edited request rebuild its signatures. Without it,
			// only a newly added request gets rows.
			var IsRejectSignatureModified = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(DAL.Workflow.ConfigParametersKeys.WFDeleteSignatureAndAddInRequestModified)));
			lstMailAddresses = new List<EmployeeDto>();

			// Keeps the original, possibly null, employee code for the delegation lookups. The
			// entity's code may be overwritten just below, and that change stays on the entity the
			// caller passed in.
			var oldEmpCode = entity.EmployeeCode;
			if (entity.EmployeeCode == null)
				entity.EmployeeCode = _unitOfWork.SecurityUserRepo.GetById(isAdd ? entity.CreatedBy : (int)entity.ModifiedBy).EmployeeCode;
			var track = _unitOfWork.TrackRepo.GetById(entity.TrackCode);
			var lstSignature = new List<WfMasterRequestsSignature>();
			int stepNumberExceptionModifier = 0;

			// Takes the lowest track step numbered 1 or higher. `First` throws if the track has no
			// such step.
			var trackDetail = track.WfTrackDetails.Where(x => x.StepNumber >= 1).OrderBy(x => x.StepNumber).First();
			var hierachyEmployee = _unitOfWork.EmployeeRepo.GetEmployeeType((int)entity.EmployeeCode, trackDetail.UserTypeId, trackDetail.UserId, hirarchyCode, otherSectionCode);

			var employee = GetEmployeeByUserType(hierachyEmployee, trackDetail.UserTypeId, trackDetail.UserId);

			// A null result and a user id of 0 are both treated as no employee for the step, and
			// both stop the whole operation.
			if (employee == null || employee.UserId == 0)
				throw new CustomException(string.Format(ValidationMessageRes.MsgEmployeeInTrackNotFound, GetUserTypeName(trackDetail.UserTypeId)));

			// Looks up a delegate for the first-step employee as of the request's creation date.
			// When one exists, the delegate replaces the employee as both signer and mail
			// recipient.
			var IsEmpDelegation = MapFromEmpDelegation(_unitOfWork.EmployeeDelegationRepo.GetDelegatorUserId(entity.CreationDate, employee.EmployeeCode, (RequestType)entity.RequestTypeCode, oldEmpCode));

			if ((IsEmpDelegation != null) && IsEmpDelegation.UserId == 0)
				throw new CustomException(string.Format(ValidationMessageRes.MsgEmployeeInTrackNotFound, GetUserTypeName(trackDetail.UserTypeId)));

			if (IsEmpDelegation?.Active == 0)
				throw new CustomException(string.Format(ValidationMessageRes.MsgUserDelegatorNotActive, GetUserName(IsEmpDelegation.UserId), GetUserTypeName(trackDetail.UserTypeId)));

			if (employee.Active == 0)
				throw new CustomException(string.Format(ValidationMessageRes.MsgUserNotActive, GetUserName(employee.UserId), GetUserTypeName(trackDetail.UserTypeId)));

			// When neither condition holds, no rows are built and the returned list stays empty.
			if (isAdd || IsRejectSignatureModified)
			{
				// If the first-step approver is the requester, no row is added here. Leaving the
				// mail list empty is the signal that lets the loop below promote the next
				// available approver to first signer.
				if (employee.EmployeeCode != entity.EmployeeCode)
				{
					lstMailAddresses.Add(IsEmpDelegation ?? employee);
					var signUserCode = IsEmpDelegation?.UserId ?? employee.UserId;
					stepNumberExceptionModifier = 1;
					lstSignature.Add(new WfMasterRequestsSignature
					{
						UserCode = signUserCode,
						StepNumber = trackDetail.StepNumber,
						Turn = 0,
						Approved = 0,
						MasterRequestCode = entity.MasterRequestCode,
						UserTypeCode = trackDetail.UserTypeId,
						IsRecommandOnly = trackDetail.IsRecommandOnly
					});
				}

				// The modifier is recomputed on every row added below, so step numbers here come
				// from the list size, not from the track's own numbers.
				foreach (var item in track.WfTrackDetails.Where(x => x.StepNumber > trackDetail.StepNumber).OrderBy(x => x.StepNumber).ToList())
				{
					var otherUser = GetEmployeeByUserType(_unitOfWork.EmployeeRepo.GetEmployeeType((int)entity.EmployeeCode, item.UserTypeId, item.UserId, hirarchyCode, otherSectionCode), item.UserTypeId, item.UserId);

					// A skippable step with no user falls through with `otherUser` null, so no row
					// is added for it.
					if (otherUser == null || otherUser.UserId == 0)
					{
						if (item.Skippable == false)
							throw new CustomException(string.Format(ValidationMessageRes.MsgEmployeeInTrackNotFound, GetUserTypeName(item.UserTypeId)));
						else
							stepNumberExceptionModifier += 1;
					}

					// A later step that resolves to the requester is dropped the same way a
					// skippable missing user is.
					if (otherUser != null && otherUser.EmployeeCode == entity.EmployeeCode)
					{
						otherUser = null;
						stepNumberExceptionModifier += 1;
					}

					if (otherUser != null)
					{
						if (otherUser.Active == 0)
						{
							if (item.Skippable == false)
								throw new CustomException(string.Format(ValidationMessageRes.MsgUserNotActive, GetUserName(otherUser.UserId), GetUserTypeName(item.UserTypeId)));
							else
							{
								otherUser = null;
								stepNumberExceptionModifier += 1;
							}
						}
					}

					if (otherUser != null)
					{
						// This branch is taken only for the first surviving approver when the
						// first track step belonged to the requester. That approver gets the
						// first-signer treatment: a delegate lookup, a mail entry, step 1 and a
						// turn of 0.
						if (lstMailAddresses.Count == 0
							&& employee.EmployeeCode == entity.EmployeeCode)
						{

							var delegatorHeadOfSection = MapFromEmpDelegation(_unitOfWork.EmployeeDelegationRepo.GetDelegatorUserId(entity.CreationDate, otherUser.EmployeeCode, (RequestType)entity.RequestTypeCode, oldEmpCode));

							lstMailAddresses.Add(delegatorHeadOfSection ?? otherUser);
							var signUserCode = delegatorHeadOfSection?.UserId ?? otherUser.UserId;

							stepNumberExceptionModifier = 1;

							// Under `IgnoreDuplicateUser` a user already holding a row is not
							// added again. The check uses the resolved user's id, not the
							// delegate's.
							if (!track.IgnoreDuplicateUser || !lstSignature.Any(x => x.UserCode == otherUser.UserId))
							{
								lstSignature.Add(new WfMasterRequestsSignature
								{
									UserCode = signUserCode,
									StepNumber = stepNumberExceptionModifier,
									Approved = 0,
									Turn = 0,
									MasterRequestCode = entity.MasterRequestCode,
									UserTypeCode = item.UserTypeId,
									IsRecommandOnly = item.IsRecommandOnly,
								});
							}

						}else
						{
							if (!track.IgnoreDuplicateUser || !lstSignature.Any(x => x.UserCode == otherUser.UserId))
							{
								// Keeps step numbers consecutive. For example, with one row
								// already present, this reviewer gets step 2 no matter how many
								// track steps were skipped before it.
								stepNumberExceptionModifier = lstSignature.Count + 1;
								lstSignature.Add(new WfMasterRequestsSignature
								{
									UserCode = otherUser.UserId,
									StepNumber = stepNumberExceptionModifier,
									Approved = 0,
									Turn = (int)ApprovedTurn.Reviewer,
									MasterRequestCode = entity.MasterRequestCode,
									UserTypeCode = item.UserTypeId,
									IsRecommandOnly = item.IsRecommandOnly,
								});
							}
						}

					}
					// Applies to a user already in the list, including one just added in this
					// iteration.
					if (track.IgnoreDuplicateUser && otherUser != null && lstSignature.Any(x => x.UserCode == otherUser.UserId))
						stepNumberExceptionModifier += 1;

				}
			}


			// Nothing is saved when no rows were built, for example when the flag is off on an
			// edit.
			if (lstSignature.Any())
			{
				entity.WfMasterRequestsSignatures = lstSignature;
				_unitOfWork.MasterRequestRepo.SaveRequestSignatures(entity);
			}
			return lstMailAddresses;
		}
		/// <summary>
		/// General variant in which the first-step approver, or their delegate, always signs first,
		/// even if that is the requester. The first-step approver is always placed in the mail
		/// list, so the returned list is never empty on success.
		/// </summary>
		public List<EmployeeDto> SaveRequestSignatures(WfMasterRequest entity, bool isAdd, out List<EmployeeDto> lstMailAddresses, int? assignmentCode = null, string hirarchyCode = "", string otherSectionCode = "")
		{
			var IsRejectSignatureModified = Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(DAL.Workflow.ConfigParametersKeys.WFDeleteSignatureAndAddInRequestModified)));
			lstMailAddresses = new List<EmployeeDto>();
			var oldEmpCode = entity.EmployeeCode;
			if (entity.EmployeeCode == null)
				entity.EmployeeCode = _unitOfWork.SecurityUserRepo.GetById(isAdd ? entity.CreatedBy : (int)entity.ModifiedBy).EmployeeCode;
			var track = _unitOfWork.TrackRepo.GetById(entity.TrackCode);
			var lstSignature = new List<WfMasterRequestsSignature>();
			int stepNumberExceptionModifier = 0;

			var trackDetail = track.WfTrackDetails.Where(x => x.StepNumber >= 1).OrderBy(x => x.StepNumber).First();

			// A positive `assignmentCode` switches the hierarchy lookup to the academic-section
			// query. Null or zero uses the regular hierarchy with the code strings.
			var hierachyEmployee = assignmentCode != null && assignmentCode > 0 ? _unitOfWork.EmployeeRepo.GetEmployeeTypeAcadmicSection((int)entity.EmployeeCode, trackDetail.UserTypeId, trackDetail.UserId, assignmentCode.Value)
				: _unitOfWork.EmployeeRepo.GetEmployeeType((int)entity.EmployeeCode, trackDetail.UserTypeId, trackDetail.UserId, hirarchyCode, otherSectionCode);


			var employee = GetEmployeeByUserType(hierachyEmployee, trackDetail.UserTypeId, trackDetail.UserId);

			if (employee == null || employee.UserId == 0)
				throw new CustomException(string.Format(ValidationMessageRes.MsgEmployeeInTrackNotFound, GetUserTypeName(trackDetail.UserTypeId)));

			var IsEmpDelegation = MapFromEmpDelegation(_unitOfWork.EmployeeDelegationRepo.GetDelegatorUserId(entity.CreationDate, employee.EmployeeCode, (RequestType)entity.RequestTypeCode, oldEmpCode));

			if ((IsEmpDelegation != null) && IsEmpDelegation.UserId == 0)
				throw new CustomException(string.Format(ValidationMessageRes.MsgEmployeeInTrackNotFound, GetUserTypeName(trackDetail.UserTypeId)));

			if (IsEmpDelegation?.Active == 0)
				throw new CustomException(string.Format(ValidationMessageRes.MsgUserDelegatorNotActive, GetUserName(IsEmpDelegation.UserId), GetUserTypeName(trackDetail.UserTypeId)));

			if (employee.Active == 0)
				throw new CustomException(string.Format(ValidationMessageRes.MsgUserNotActive, GetUserName(employee.UserId), GetUserTypeName(trackDetail.UserTypeId)));

			// This is added before the add-or-modify check, so the approver is notified even when
			// no signatures are rebuilt.
			lstMailAddresses.Add(IsEmpDelegation ?? employee);
			// Later steps get no delegate lookup; their own user id is used directly.
			if (isAdd || IsRejectSignatureModified)
			{
				var signUserCode = IsEmpDelegation?.UserId ?? employee.UserId;
				lstSignature.Add(new WfMasterRequestsSignature
				{
					UserCode = signUserCode,
					StepNumber = trackDetail.StepNumber,
					Turn = 0,
					Approved = 0,
					MasterRequestCode = entity.MasterRequestCode,
					UserTypeCode = trackDetail.UserTypeId,
					IsRecommandOnly = trackDetail.IsRecommandOnly,
				});

				foreach (var item in track.WfTrackDetails.Where(x => x.StepNumber > trackDetail.StepNumber).OrderBy(x => x.StepNumber).ToList())
				{
					var hierachyEmployeeForOtherUsers = assignmentCode != null && assignmentCode > 0 ? _unitOfWork.EmployeeRepo.GetEmployeeTypeAcadmicSection((int)entity.EmployeeCode, item.UserTypeId, item.UserId, assignmentCode.Value)
													 : _unitOfWork.EmployeeRepo.GetEmployeeType((int)entity.EmployeeCode, item.UserTypeId, item.UserId, hirarchyCode, otherSectionCode);

					var otherUser = GetEmployeeByUserType(hierachyEmployeeForOtherUsers, item.UserTypeId, item.UserId);

					// Unlike the renew variant, a skippable step with no user simply leaves
					// `otherUser` null here. The trailing else then counts it as a gap.
					if (otherUser == null || otherUser.UserId == 0)
					{
						if (item.Skippable == false)
							throw new CustomException(string.Format(ValidationMessageRes.MsgEmployeeInTrackNotFound, GetUserTypeName(item.UserTypeId)));
					}

					if (otherUser != null)
					{
						if (otherUser.Active == 0)
						{
							if (item.Skippable == false)
								throw new CustomException(string.Format(ValidationMessageRes.MsgUserNotActive, GetUserName(otherUser.UserId), GetUserTypeName(item.UserTypeId)));
							else
							{
								otherUser = null;
							}
						}
					}
					if (otherUser != null)
					{
						// A duplicate is counted as a gap, just like a skipped step, so later step
						// numbers close up behind it.
						if (track.IgnoreDuplicateUser && lstSignature.Any(x => x.UserCode == otherUser.UserId))
						{
							stepNumberExceptionModifier += 1;
							continue;
						}

						// The step number is the track step minus the gaps counted so far. For
						// example, with track steps 1, 2, 3 and 4 and step 3 skipped, step 2 stays
						// 2 and step 4 becomes 4 - 1 = 3.
						lstSignature.Add(new WfMasterRequestsSignature
						{
							UserCode = otherUser.UserId,
							StepNumber = item.StepNumber - stepNumberExceptionModifier,
							Approved = 0,
							Turn = (int)ApprovedTurn.Reviewer,
							MasterRequestCode = entity.MasterRequestCode,
							UserTypeCode = item.UserTypeId,
							IsRecommandOnly = item.IsRecommandOnly,
						});
					}
					else
						stepNumberExceptionModifier += 1;
				}
			}

			// When at least one row exists, the rows replace the entity's signature collection
			// before the repository saves it.
			if (lstSignature.Any())
			{
				entity.WfMasterRequestsSignatures = lstSignature;
				_unitOfWork.MasterRequestRepo.SaveRequestSignatures(entity);
			}
			return lstMailAddresses;
		}

		/// <summary>
		/// Variant in which the manager of the section identified by `sectionCode` signs first,
		/// ahead of every track step. The track is walked from its first step, including any
		/// numbered below 1.
		/// </summary>
		public List<EmployeeDto> SaveRequestSignaturesWithSectionMangerApproval(WfMasterRequest entity, bool isAdd, out List<EmployeeDto> lstMailAddresses, string sectionCode, string hirarchyCode = "", string otherSectionCode = "")
		{
			// Fixed to true, so signatures are built on edits as well as adds, regardless of
			// configuration.
			var IsRejectSignatureModified = true;
			lstMailAddresses = new List<EmployeeDto>();
			var oldEmpCode = entity.EmployeeCode;
			if (entity.EmployeeCode == null)
				entity.EmployeeCode = _unitOfWork.SecurityUserRepo.GetById(isAdd ? entity.CreatedBy : (int)entity.ModifiedBy).EmployeeCode;
			var track = _unitOfWork.TrackRepo.GetById(entity.TrackCode);
			var lstSignature = new List<WfMasterRequestsSignature>();
			int stepNumberExceptionModifier = 0;
			var section = _unitOfWork.WfCommenRepo.GetSectionByCode(sectionCode);
			// A section with no manager code resolves with 0. The first signer is validated and
			// reported under user type 1 instead of a track step's user type.
			var employee = GetEmployeeByUserType(section.ManagerCode.GetValueOrDefault(), 0, 0);

			if (employee == null || employee.UserId == 0)
				throw new CustomException(string.Format(ValidationMessageRes.MsgEmployeeInTrackNotFound, GetUserTypeName(1)));

			var IsEmpDelegation = MapFromEmpDelegation(_unitOfWork.EmployeeDelegationRepo.GetDelegatorUserId(entity.CreationDate, employee.EmployeeCode, (RequestType)entity.RequestTypeCode, oldEmpCode));

			if ((IsEmpDelegation != null) && IsEmpDelegation.UserId == 0)
				throw new CustomException(string.Format(ValidationMessageRes.MsgEmployeeInTrackNotFound, GetUserTypeName(1)));

			if (IsEmpDelegation?.Active == 0)
				throw new CustomException(string.Format(ValidationMessageRes.MsgUserDelegatorNotActive, GetUserName(IsEmpDelegation.UserId), GetUserTypeName(1)));

			if (employee.Active == 0)
				throw new CustomException(string.Format(ValidationMessageRes.MsgUserNotActive, GetUserName(employee.UserId), GetUserTypeName(1)));

			lstMailAddresses.Add(IsEmpDelegation ?? employee);
			if (isAdd || IsRejectSignatureModified)
			{
				var signUserCode = IsEmpDelegation?.UserId ?? employee.UserId;
				// The manager row gets step 0 because the modifier is still 0 at this point. That
				// places it before the first track step.
				lstSignature.Add(new WfMasterRequestsSignature
				{
					UserCode = signUserCode,
					StepNumber = stepNumberExceptionModifier,
					Turn = 0,
					Approved = 0,
					MasterRequestCode = entity.MasterRequestCode,
					UserTypeCode = 1,
					IsRecommandOnly = false
				});

				// Every track detail is processed, because there is no separate first track step
				// in this variant.
				foreach (var item in track.WfTrackDetails.OrderBy(x => x.StepNumber).ToList())
				{
					var hierachyEmployeeForOtherUsers = _unitOfWork.EmployeeRepo.GetEmployeeType((int)entity.EmployeeCode, item.UserTypeId, item.UserId, hirarchyCode, otherSectionCode);

					var otherUser = GetEmployeeByUserType(hierachyEmployeeForOtherUsers, item.UserTypeId, item.UserId);

					if (otherUser == null || otherUser.UserId == 0)
					{
						if (item.Skippable == false)
							throw new CustomException(string.Format(ValidationMessageRes.MsgEmployeeInTrackNotFound, GetUserTypeName(item.UserTypeId)));

					}

					if (otherUser != null)
					{
						if (otherUser.Active == 0)
						{
							if (item.Skippable == false)
								throw new CustomException(string.Format(ValidationMessageRes.MsgUserNotActive, GetUserName(otherUser.UserId), GetUserTypeName(item.UserTypeId)));
							else
							{
								otherUser = null;
							}
						}
					}
					if (otherUser != null)
					{
						// With `IgnoreDuplicateUser`, a track step that resolves to the section
						// manager is dropped. For example, if track steps 1, 2 and 3 give step 2
						// to the manager, step 1 stays 1 and step 3 becomes 3 - 1 = 2.
						if (track.IgnoreDuplicateUser && lstSignature.Any(x => x.UserCode == otherUser.UserId))
						{
							stepNumberExceptionModifier += 1;
							continue;
						}

						lstSignature.Add(new WfMasterRequestsSignature
						{
							UserCode = otherUser.UserId,
							StepNumber = item.StepNumber - stepNumberExceptionModifier,
							Approved = 0,
							Turn = (int)ApprovedTurn.Reviewer,
							MasterRequestCode = entity.MasterRequestCode,
							UserTypeCode = item.UserTypeId,
							IsRecommandOnly = item.IsRecommandOnly,
						});
					}
					else
						stepNumberExceptionModifier += 1;
				}
			}

			// The rows always include at least the manager row here, so the save always runs when
			// validation passes.
			if (lstSignature.Any())
			{
				entity.WfMasterRequestsSignatures = lstSignature;
				_unitOfWork.MasterRequestRepo.SaveRequestSignatures(entity);
			}

			return lstMailAddresses;
		}
	}
}

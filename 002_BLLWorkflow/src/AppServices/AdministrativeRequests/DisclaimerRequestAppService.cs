using AutoMapper;
using BLL.Workflow._IAppServices.AdministrativeRequests;
using DAL.Workflow;
using DAL.Workflow.Entities.AdministrativeRequests;
using DAL.Workflow.Models;
using Models.Workflow.AdministrativeRequests.Dto;
using Models.Workflow.Resource;
using SST.Exceptions;
using System.Collections.Generic;
using System.Linq;

namespace BLL.Workflow.AppServices.AdministrativeRequests
{
    /// <summary>
    /// The disclaimer request that goes with a request (a resignation): its signatures along the
    /// disclaimer track.
    /// </summary>
    public class DisclaimerRequestAppService : WFCommonRequestFunctions, IDisclaimerRequestAppService
    {
        public DisclaimerRequestAppService(IUnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }

        /// <summary>
        /// Stages a signature per step of the disclaimer track (level steps name no approver and
        /// are passed over) for the request's code and type: the approver its user type names for
        /// the employee; a step without one is dropped when skippable, else stops the save. The
        /// first signature's turn is open, the others wait; steps are numbered without gaps. The
        /// caller commits.
        /// </summary>
        public void SaveDisclaimerRequest(DisclaimerRequestDto disclaimerRequest, RequestType requestType)
        {
            var track = _unitOfWork.TrackRepo.GetById(disclaimerRequest.DisclaimerTrackCode);
            var signatures = new List<DisclaimerRequestSignature>();
            foreach (var step in track.WfTrackDetails.Where(p => p.UserTypeId != (int)WFUserType.Level).OrderBy(p => p.StepNumber))
            {
                var approver = GetEmployeeByUserType(_unitOfWork.EmployeeRepo.GetEmployeeType(disclaimerRequest.EmployeeCode, step.UserTypeId, step.UserId), step.UserTypeId, step.UserId);
                if (approver == null || approver.UserId == 0)
                {
                    if (step.Skippable)
                        continue;
                    throw new CustomException(string.Format(ValidationMessageRes.MsgEmployeeInTrackNotFound, GetUserTypeName(step.UserTypeId)));
                }
                signatures.Add(new DisclaimerRequestSignature
                {
                    RequestCode = disclaimerRequest.RequestCode,
                    RequestTypeCode = (int)requestType,
                    UserCode = approver.UserId,
                    UserTypeCode = step.UserTypeId,
                    StepNumber = signatures.Count + 1,
                    Turn = (byte)(signatures.Count == 0 ? Turn.RequestCreator : Turn.NotCreator),
                    Approved = (byte)ApprovalStatus.Pending
                });
            }
            _unitOfWork.DisclaimerRequestSignatureRepo.AddRange(signatures);
        }
    }
}

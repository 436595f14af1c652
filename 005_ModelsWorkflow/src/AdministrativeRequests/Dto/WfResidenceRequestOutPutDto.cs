using System.Collections.Generic;
using Models.Workflow.BasicData.Dto;

namespace Models.Workflow.AdministrativeRequests.Dto
{
    /// <summary>
    /// A residence request as it is read: the request, the employee, the active residency fee types and the signers' files.
    /// </summary>
    public class WfResidenceRequestOutPutDto : WfMasterRequestDto
    {
        public bool IsEdit { get; set; }
        public bool TrackCanceledExist { get; set; }
        public string EmployeeName { get; set; }
        public string GeneralTypeName { get; set; }
        public EmployeeInfoOutPutDto EmployeeInfo { get; set; }
        public List<TypeResidencyFeesDto> ResidencyFees { get; set; }
        public List<WfMasterRequestsSignatureFilesOutPutDto> MasterRequestsSignatureFiles { get; set; }
    }
}

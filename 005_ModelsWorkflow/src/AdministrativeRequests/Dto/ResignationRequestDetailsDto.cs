using System.Collections.Generic;

namespace Models.Workflow.AdministrativeRequests.Dto
{
    /// <summary>
    /// A resignation request with its request type, its employee and the files its signers attached.
    /// </summary>
    public class ResignationRequestDetailsDto
    {
        public ResignationRequestDto ResignationRequest { get; set; }
        public WfRequestTypeDto RequestType { get; set; }
        public EmployeeInfoOutPutDto EmployeeInfo { get; set; }
        public List<RequestSignaturesFileDto> RequestSignaturesFiles { get; set; }
    }
}

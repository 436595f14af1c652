using DAL.Workflow.Entities;
using Models.Workflow;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices
{
    public interface IMasterRequestsAppService : ILogData
    {
        List<EmployeeDto> SaveRenewContractRequestSignatures(WfMasterRequest entity, bool isAdd, out List<EmployeeDto> lstMailAddresses, string hirarchyCode = "", string otherSectionCode = "");
        List<EmployeeDto> SaveRequestSignatures(WfMasterRequest entity, bool isAdd, out List<EmployeeDto> lstMailAddresses, int? assignmentCode = null, string hirarchyCode = "", string otherSectionCode = "");
        List<EmployeeDto> SaveRequestSignaturesWithSectionMangerApproval(WfMasterRequest entity, bool isAdd, out List<EmployeeDto> lstMailAddresses, string sectionCode, string hirarchyCode = "", string otherSectionCode = "");
    }
}

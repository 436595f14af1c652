using AutoMapper;
using BLL.Workflow._IAppServices;
using DAL.Workflow;
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Models;
using Models.Workflow;
using System.Linq;

namespace BLL.Workflow.AppServices
{
    /// <summary>
    /// The base of the request services: the unit of work and mapper they work through, who acts,
    /// and the lookups that every request's approval track needs (the approver a step names, a
    /// delegate, the names shown in messages).
    /// </summary>
    public class WFCommonRequestFunctions
    {
        protected readonly IUnitOfWork _unitOfWork;
        protected readonly IMapper _mapper;

        public LogData LogData { get; set; }

        public WFCommonRequestFunctions(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        /// <summary>
        /// The approver that a track step resolved to: the user of the employee, or, with no employee,
        /// the step's own user. Null when neither is found; an employee without a user comes back with
        /// UserId 0.
        /// </summary>
        protected EmployeeDto GetEmployeeByUserType(int? employeeCode, int userTypeId, int userId)
        {
            if (employeeCode.GetValueOrDefault() == 0)
            {
                var stepUser = userId > 0 ? _unitOfWork.SecurityUserRepo.GetById(userId) : null;
                if (stepUser == null)
                    return null;
                return new EmployeeDto
                {
                    UserId = stepUser.SecurityUserCode,
                    EmployeeCode = stepUser.EmployeeCode.GetValueOrDefault(),
                    Active = stepUser.Active,
                    English_Name = stepUser.Name,
                    Arabic_Name = stepUser.Arabic_Name,
                    EMail = stepUser.Email,
                    Mobile = stepUser.Mobile
                };
            }
            var user = _unitOfWork.SecurityUserRepo.GetByEmployeeCode(employeeCode.Value);
            return new EmployeeDto
            {
                UserId = user?.SecurityUserCode ?? 0,
                EmployeeCode = employeeCode.Value,
                Active = user?.Active ?? 0,
                English_Name = user?.Name,
                Arabic_Name = user?.Arabic_Name,
                EMail = user?.Email,
                Mobile = user?.Mobile
            };
        }

        protected EmployeeDto MapFromEmpDelegation(EmployeeDelegationModel delegation)
        {
            if (delegation == null)
                return null;
            return new EmployeeDto
            {
                UserId = delegation.UserId,
                EmployeeCode = delegation.EmployeeCode,
                Active = delegation.Active,
                English_Name = delegation.Name,
                Arabic_Name = delegation.ArabicName,
                EMail = delegation.Email,
                Mobile = delegation.Mobile
            };
        }

        /// <summary>
        /// The name of a user type in the current language, for messages.
        /// </summary>
        protected string GetUserTypeName(int userTypeId)
        {
            var userType = _unitOfWork.WfCommenRepo.GetUserType(userTypeId);
            return AppConfiguration.CurrentLanguage == Languages.English ? userType?.Name : userType?.Arabic_Name;
        }

        /// <summary>
        /// The name of a user in the current language, for messages.
        /// </summary>
        protected string GetUserName(int userId)
        {
            var user = _unitOfWork.SecurityUserRepo.GetById(userId);
            return AppConfiguration.CurrentLanguage == Languages.English ? user?.Name : user?.Arabic_Name;
        }
    }
}

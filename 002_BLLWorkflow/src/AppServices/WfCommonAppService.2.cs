using AutoMapper;
using DAL.Workflow;
using System;

namespace BLL.Workflow.AppServices
{
    // The piece of WfCommonAppService that the first commit lacks: its constructor, and the months
    // between two dates that the request rules count.
    public partial class WfCommonAppService
    {
        public WfCommonAppService(IUnitOfWork unitOfWork, IMapper mapper) : base(unitOfWork, mapper)
        {
        }

        /// <summary>
        /// The whole months from fromDate to toDate: 1 January to 31 January is 0, to 1 February 1.
        /// </summary>
        public int GetMonthsBetween(DateTime fromDate, DateTime toDate)
        {
            int months = (toDate.Year - fromDate.Year) * 12 + toDate.Month - fromDate.Month;
            return toDate.Day < fromDate.Day ? months - 1 : months;
        }
    }
}

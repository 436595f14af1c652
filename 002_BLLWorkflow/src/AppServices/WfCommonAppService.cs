/*
 * Looks up the newest stored exchange rate for a currency code by reading the rate repository
 * through the shared unit of work.
 */
using System.Linq;
using Azure.Storage.Files.Shares;
using BLL.Workflow._IAppServices;
using DAL.Workflow;
using DAL.Workflow.Entities;
using DAL.Workflow.Entities.FinancialRequests;
using DAL.Workflow.Models;
using Dapper;
using EASendMail;
using Microsoft.EntityFrameworkCore;
using Models.Workflow;
using Models.Workflow.BasicData;
using Models.Workflow.BasicData.Dto;

namespace BLL.Workflow.AppServices
{
    public partial class WfCommonAppService
         : WFCommonRequestFunctions, IWfCommonAppService
    {
        public double GetCurrenciesRate(byte currencyCode)
        {
            // The year sorts first, so a row with PYear 5 and Period 2 beats one with PYear 4 and
            // Period 9.
            var currencyRate = _unitOfWork.CurrenciesRateRepo.GetAllQueryable()
                .Where(x => x.CurrencyCode == currencyCode)
                .OrderByDescending(x => x.PYear)
                .ThenByDescending(x => x.Period)
                .FirstOrDefault();

            // A currency with no rows gets a rate of 1, but an existing row whose Rate is null
            // returns 0.
            if (currencyRate == null)
            {
                return 1;
            }

            return currencyRate.Rate ?? 0;
        }
    }
}

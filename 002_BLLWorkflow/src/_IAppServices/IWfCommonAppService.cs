/*
 * Declares a currency's rate by code and the month count between two dates.
 */
using System;

namespace BLL.Workflow._IAppServices
{
    public interface IWfCommonAppService
    {
        double GetCurrenciesRate(byte currencyCode);
        int GetMonthsBetween(DateTime fromDate, DateTime toDate);
    }
}

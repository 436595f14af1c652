using DAL.Workflow;
using DAL.Workflow.Models;
using System.Collections.Generic;

namespace BLL.Workflow.Helper
{
    /// <summary>
    /// The fixed lists that the overtime request shows by code: what the overtime depends on and
    /// how it is paid.
    /// </summary>
    public static class LookupResources
    {
        public static List<Lookup> GetOvertimeDependOnType()
        {
            return new List<Lookup>
            {
                new Lookup { LookupCode = 0, LookupName = "Nothing", LookupNameAr = "لا شيء" },
                new Lookup { LookupCode = 1, LookupName = "Vacation", LookupNameAr = "إجازة" },
                new Lookup { LookupCode = 2, LookupName = "Permission", LookupNameAr = "استئذان" }
            };
        }

        public static List<Lookup> GetAllowanceType()
        {
            return new List<Lookup>
            {
                new Lookup { LookupCode = (int)AllowanceType.Money, LookupName = "Money", LookupNameAr = "مالي" },
                new Lookup { LookupCode = (int)AllowanceType.Balance, LookupName = "Balance", LookupNameAr = "رصيد" },
                new Lookup { LookupCode = (int)AllowanceType.MoneyAndBalance, LookupName = "Money and balance", LookupNameAr = "مالي ورصيد" }
            };
        }
    }
}

using DAL.Workflow;
using DAL.Workflow.Models;
using Models.Workflow.BasicData.Dto;
using System.Collections.Generic;

namespace BLL.Workflow.Helper
{
    /// <summary>
    /// The fixed lists that the requests show by code, with their names in English and Arabic: what
    /// an overtime depends on and how it is paid, the languages a business card is printed in.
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

        /// <summary>
        /// The languages a business card is printed in (PrintBusinessCardRequest.CardLanguageCode).
        /// </summary>
        public static List<LookupDto> GetCardLanguage()
        {
            return new List<LookupDto>
            {
                new LookupDto { LookupCode = 1, LookupName = "Arabic", LookupNameAr = "عربي" },
                new LookupDto { LookupCode = 2, LookupName = "English", LookupNameAr = "إنجليزي" },
                new LookupDto { LookupCode = 3, LookupName = "Arabic and English", LookupNameAr = "عربي وإنجليزي" }
            };
        }
    }
}

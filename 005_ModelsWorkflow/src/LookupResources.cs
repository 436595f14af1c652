using Models.Workflow.BasicData.Dto;
using System.Collections.Generic;

namespace Models.Workflow
{
    /// <summary>
    /// Fixed lookup lists, with their names in English and Arabic.
    /// </summary>
    public static class LookupResources
    {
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

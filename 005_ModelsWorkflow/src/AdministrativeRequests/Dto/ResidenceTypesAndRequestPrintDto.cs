using System.Collections.Generic;
using Models.Workflow.BasicData.Dto;

namespace Models.Workflow.AdministrativeRequests.Dto
{
    /// <summary>
    /// The residence types and the print layout of the request type, for the request form.
    /// </summary>
    public class ResidenceTypesAndRequestPrintDto
    {
        public List<ResidenceTypeDto> ResidenceTypesNavigation { get; set; }
        public string RequestPrint { get; set; }
    }
}

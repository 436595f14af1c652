using System;
using System.Collections.Generic;

namespace Models.Workflow.AdministrativeRequests.Dto
{
    /// <summary>
    /// Search of the employees a residence request of a type can be made for.
    /// </summary>
    public class SearchEmployeeResidenceDto
    {
        public List<string> divisionCodeList { get; set; }
        public List<byte> HRStatusCodeList { get; set; }
        public byte? generalTypeCode { get; set; }
        public List<int> establishmentCodeList { get; set; }
        public int ResidenceTypeCode { get; set; }
        public DateTime? ResidenceExpireDate { get; set; }
    }
}

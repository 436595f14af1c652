/*
 * Carries the input of a residence request save: the master request fields, one nested residence
 * request and the attached files.
 */
using System;
using System.Collections.Generic;

namespace Models.Workflow.AdministrativeRequests.Dto
{
    /// <summary>
    /// A residence request as it is added or edited.
    /// </summary>
    public class WfResidenceRequestSaveDto
    {
        /// <summary>
        /// Nearly all master fields are nullable, while CreatedBy is a plain int that reads 0 if
        /// never set; the file list is null until assigned.
        /// </summary>
        public int? MasterRequestCode { get; set; }
        public int? EmployeeCode { get; set; }
        public DateTime? RequestDate { get; set; }
        public int? TrackCode { get; set; }
        public string Notes { get; set; }
        public string FileName { get; set; }
        public int CreatedBy { get; set; }
        public int? ModifiedBy { get; set; }
        public bool DisplayFromSig { get; set; }
        public bool IsFromMobile { get; set; }
        public ResidenceRequestDto ResidenceRequestNavigations { get; set; }
        public List<WfMasterRequestsFileDto> WfMasterRequestsFiles { get; set; }
    }
}

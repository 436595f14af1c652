/*
 * Carries a health certificate request to be added or edited: the common request fields, its
 * health certificate detail and its attached files, whose content can travel in Filebase64.
 */
using System;
using System.Collections.Generic;

namespace Models.Workflow
{
    /// <summary>
    /// A health certificate request as it is added or edited.
    /// </summary>
    public class WfHealthCertificateRequestSaveDto
    {
        /// <summary>
        /// Nullable, so the same shape carries a request that has no code yet.
        /// </summary>
        public int? MasterRequestCode { get; set; }
        public int RequestTypeCode { get; set; }
        public int? EmployeeCode { get; set; }
        public DateTime? RequestDate { get; set; }
        public int? TrackCode { get; set; }
        public string Notes { get; set; }
        public string FileName { get; set; }
        public int CreatedBy { get; set; }
        public int? ModifiedBy { get; set; }
        public bool IsFromMobile { get; set; }
        public HealthCertificateRequestDto HealthCertificateRequestNavigations { get; set; }
        public List<WfMasterRequestsFileDto> WfMasterRequestsFiles { get; set; }
    }
}

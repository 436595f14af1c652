/*
 * Carries a resignation request to payroll with its creation, modification and posting stamps,
 * each date kept beside a Hijri text; the class only holds data.
 */
using System;

namespace DAL.Workflow.Models
{
    /// <summary>
    /// A resignation request copied to payroll WF_ResignationRequest.
    /// </summary>
    public class ResignationRequestModel
    {
        public long ResignationRequestCode { get; set; }
        public int EmployeeCode { get; set; }
        public DateTime ResignationDate { get; set; }
        public string ResignationDateHijri { get; set; }
        public string Comment { get; set; }
        public int? ResignationCode { get; set; }
        public int? TrackCode { get; set; }
        public byte? DepartmentApproval { get; set; }
        public long? CancelRequestNumber { get; set; }
        /// <summary>
        /// CreatedBy is a required int and reads 0 when unset, while the modifier fields are
        /// nullable.
        /// </summary>
        public int CreatedBy { get; set; }
        public string CreatedByUserName { get; set; }
        public DateTime? CreationDate { get; set; }
        public string CreationDateHijri { get; set; }
        public bool? Closed { get; set; }
        /// <summary>
        /// A non-nullable byte, so it reads 0 unless set.
        /// </summary>
        public byte MainType { get; set; }
        public int? ModifiedBy { get; set; }
        public string ModifiedByUserName { get; set; }
        public DateTime? ModificationDate { get; set; }
        public string ModificationDateHijri { get; set; }
        public DateTime? PostingDate { get; set; }
        public string PostingDateHijri { get; set; }
        /// <summary>
        /// A path string as it stands; nothing here checks it.
        /// </summary>
        public string AttachementFilePath { get; set; }
        public DateTime? MDT { get; set; }
    }
}

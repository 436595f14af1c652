using System.Collections.Generic;

namespace Models.Workflow
{
    /// <summary>
    /// A request's mail: the rendered template, its receivers, the request and its track, and who
    /// acted.
    /// </summary>
    public class SendCommonMailDto
    {
        public EmailTemplateDto EmailTemplateDto { get; set; }
        public int ActionBy { get; set; }
        public List<EmployeeDto> lstMailAddresses { get; set; }
        public long RequestId { get; set; }
        public int TrackCode { get; set; }
        public int RequestTypeId { get; set; }
    }
}

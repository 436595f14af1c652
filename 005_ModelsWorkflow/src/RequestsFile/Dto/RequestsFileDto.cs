using System;
using System.Collections.Generic;

namespace Models.Workflow.RequestsFile.Dto
{
    /// <summary>
    /// A file attached to a request.
    /// </summary>
    public class RequestsFileDto
    {
        public string FileName { get; set; }
    }
}

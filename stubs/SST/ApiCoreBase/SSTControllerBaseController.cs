// Stands in for the maker's API controller base (SST.ApiCoreBase): routes controllers at
// api/[controller], answers with GetOk, and reads who acts, from where and on which menu from the
// request. Without the maker's sign-in server these come from request headers of the same names
// (ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled); IPAddress is the caller's address.
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using SST.Integration;
using System;

namespace SST.ApiCoreBase
{
    [ApiController]
    [Route("api/[controller]")]
    public abstract class SSTControllerBaseController : ControllerBase
    {
        protected readonly IConfiguration Configuration;
        protected readonly IIntegrationManagerForCore IntegrationManager;

        protected SSTControllerBaseController(IConfiguration configuration, IIntegrationManagerForCore integrationManager)
        {
            Configuration = configuration;
            IntegrationManager = integrationManager;
        }

        protected int ActionBy => int.TryParse(Header("ActionBy"), out int actionBy) ? actionBy : 0;

        protected DateTime ActionDate => DateTime.Now;

        protected string IPAddress => HttpContext.Connection.RemoteIpAddress?.ToString();

        protected int MenuCode => int.TryParse(Header("MenuCode"), out int menuCode) ? menuCode : 0;

        protected string WinUserName => Header("WinUserName");

        protected bool IsAuditingDataEnabled => bool.TryParse(Header("IsAuditingDataEnabled"), out bool enabled) && enabled;

        protected IActionResult GetOk(object value)
        {
            return Ok(value);
        }

        private string Header(string name)
        {
            return Request.Headers.TryGetValue(name, out var value) ? value.ToString() : null;
        }
    }
}

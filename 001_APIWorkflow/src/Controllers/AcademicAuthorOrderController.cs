/*
 * Offers list, get, add, edit and delete endpoints for academic author orders, each handled by
 * IAcademicAuthorOrderAppService. Reads pass the service result to GetOk. Writes first assign log
 * data, built from the base controller's request values (IP address, user, menu code, Windows user
 * name and auditing flag), to the service's LogData, then call Save or Remove. Add and edit also
 * stamp the DTO with an audit record from ActionBy and ActionDate and answer with that same DTO.
 * Exceptions inside the try blocks are turned into responses by SSTException.GetException.
 */
using SST.ApiCoreBase;
using SharedKernel.Global.Exceptions;
using SST.Integration;
using System;
using System.Collections.Generic;
using System.Net;
using System.Web;
using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using System.Threading.Tasks;
using BLL.Workflow._IAppServices.Academic;
using Models.Workflow;
using DAL.Workflow;

namespace API.Workflow.Controllers
{
    public class AcademicAuthorOrderController : SSTControllerBaseController
    {
        private readonly IAcademicAuthorOrderAppService _appService;

        public AcademicAuthorOrderController(IAcademicAuthorOrderAppService appService, IConfiguration configuration, IIntegrationManagerForCore integrationManager)
            : base(configuration, integrationManager)
        {
            _appService = appService;
        }

        [HttpGet()]
        public async Task<IActionResult> GetAcademicAuthorOrder()
        {
            try
            {
                var result = _appService.GetAll();
                return GetOk(result);
            }
            catch (Exception exception)
            {
                var result = await SSTException.GetException(exception);
                return result;
            }
        }
        // GET api/<controller>/5
        [HttpGet("{id}")]
        public async Task<IActionResult> Get(int id)
        {
            try
            {
                var result = _appService.GetById(id);
                return GetOk(result);
            }
            catch (Exception exception)
            {
                var result = await SSTException.GetException(exception);
                return result;
            }
        }
        // PUT api/<controller>/5
        [HttpPut("{id}")]
        public async Task<IActionResult> Put(int id, AcademicAuthorOrderDto value)
        {
            // This is placed before the try block, so an exception here, including one from a null
            // body, propagates instead of passing through SSTException.GetException;
            // FillOptions.Edit marks the stamp as a modification.
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate,CreateModifyDto.FillOptions.Edit);
            try
            {
                // Save and Remove take no log parameter, so the log data is placed on the
                // service's LogData property first.
                _appService.LogData = HeaderData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                // The overload with the route id performs the edit, while Post's call without an
                // id adds.
                _appService.Save(value, id);
                // The request DTO, with its Audit now set, is returned instead of a value from the
                // service.
                return GetOk(value);
            }
            catch (Exception exception)
            {
                var result = await SSTException.GetException(exception);
                return result;
            }
        }
        // POST api/<controller>
        [HttpPost]
        public async Task<IActionResult> Post([FromBody] AcademicAuthorOrderDto value)
        {
            value.Audit = CreateModifyDto.CreateFactory(ActionBy, ActionDate, CreateModifyDto.FillOptions.Add);
            try
            {
                _appService.LogData = HeaderData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Save(value);
                return GetOk(value);
            }
            catch (Exception exception)
            {
                var result = await SSTException.GetException(exception);
                return result;
            }
        }
        [HttpDelete("{id}")]
        public async Task<IActionResult> Delete(int id)
        {
            try
            {
                _appService.LogData = HeaderData.CreateLogData(IPAddress, ActionBy, MenuCode, WinUserName, IsAuditingDataEnabled);
                _appService.Remove(id);
                // Remove gives no result here, so the status code enum serves as the payload.
                return GetOk(HttpStatusCode.OK);
            }
            catch (Exception exception)
            {
                var result = await SSTException.GetException(exception);
                return result;
            }
        }
    }
}

/*
 * Exposes HTTP endpoints for position task records and hands each request straight to the injected
 * IPositionTaskAppService. Every action has the same shape: it calls one synchronous service
 * method inside try and passes the result to the base class's GetOk. On any exception it awaits
 * SSTException.GetException and returns the action result that call produces. The controller holds
 * no state besides the service reference, so its actions can be called in any order. The service
 * calls themselves are not awaited, so the only await runs on the error path.
 */
using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using SharedKernel.Global.Exceptions;
using SharedKernel.Global.Filters;
using SST.Integration;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using API.Workflow.Controllers;
using BLL.Workflow._IAppServices.AttendanceRequests;
using Models.Workflow;
using Models.Workflow.AttendanceRequests.Dto;
using SST.ExtensionMethods.Paging;

namespace API.Workflow.Attendance.Controllers
{
    public class PositionTasksController : WorkflowBaseController
    {
        /// <summary>
        /// Set once from the constructor's userAppService argument and used by every action; the
        /// configuration and integration manager go only to WorkflowBaseController.
        /// </summary>
        private readonly IPositionTaskAppService _appService;
        public PositionTasksController(IPositionTaskAppService userAppService, IConfiguration configuration, IIntegrationManagerForCore integrationManager)
            : base(configuration, integrationManager)
        {
            _appService = userAppService;
        }
        [HttpPost]
        [Route("SearchPositionTasks")]
        [SSTAuthorizationAction]
        public async Task<IActionResult> SearchPositionTasks([FromBody] PositionTaskSerchDto searchModel)
        {
            try
            {
                // The search DTO reaches GetAll unchanged, so paging and filtering happen in the
                // service; the PagingResult it returns is sent back as is.
                PagingResult<PositionTasksDto> result = _appService.GetAll(searchModel);
                return GetOk(result);
            }
            catch (Exception exception)
            {
                var result = await SSTException.GetException(exception);
                return result;
            }
        }


        [HttpGet()]
        [Route("GetPositionTasksList")]
        [SSTAuthorizationAction]
        public async Task<IActionResult> GetPositionTasksList()
        {
            try
            {
                // Unlike SearchPositionTasks, this takes no criteria and returns the unpaged list
                // from GetAllList.
                List<PositionTasksDto> result = _appService.GetAllList();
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
        [SSTAuthorizationAction]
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
        [SSTAuthorizationAction]
        public async Task<IActionResult> Put(int id, PositionTasksDto value)
        {
            try
            {
                // The route id and the DTO are passed separately to Edit as (value, id); nothing
                // here checks that they refer to the same record, so any such check rests with the
                // service.
                var result = _appService.Edit(value, id);
                return GetOk(result);
            }
            catch (Exception exception)
            {
                var result = await SSTException.GetException(exception);
                return result;
            }
        }

        // POST api/<controller>
        [HttpPost]
        [SSTAuthorizationAction]
        public async Task<IActionResult> Post([FromBody] PositionTasksDto value)
        {
            try
            {
                var result = _appService.Add(value);
                return GetOk(result);
            }
            catch (Exception exception)
            {
                var result = await SSTException.GetException(exception);
                return result;
            }
        }

        [HttpDelete("{id}")]
        [SSTAuthorizationAction]
        public async Task<IActionResult> Delete(int id)
        {
            try
            {
                // Remove returns nothing used here, so the HttpStatusCode.OK enum value itself is
                // handed to GetOk as the response payload.
                _appService.Remove(id);
                return GetOk(HttpStatusCode.OK);
            }
            catch (Exception exception)
            {
                var result = await SSTException.GetException(exception);
                return result;
            }
        }

        [HttpGet]
        [Route("GetAllByPosition/{positionCode}")]
        public async Task<IActionResult> GetAllByPosition(string positionCode)
        {
            try
            {
                // The position code comes from the URL segment as a string and is passed to the
                // service without any checks in this action.
                List<PositionTasksDto> result = _appService.GetAllByPosition(positionCode);

                return GetOk(result);
            }
            catch (Exception exception)
            {
                var result = await SSTException.GetException(exception);
                return result;
            }
        }
        [HttpPost]
        [SSTAuthorizationAction]
        [Route("SaveListDataFromUploadFile")]
        public async Task<IActionResult> SaveListDataFromUploadFile([FromBody] List<PositionTasksDto> value)
        {
            try
            {
                // The whole posted list goes to the service in a single call, so how a partly bad
                // list is handled is decided by SaveListDataFromUploadFile; any exception it
                // throws reaches the catch below.
                var result = _appService.SaveListDataFromUploadFile(value);
                return GetOk(result);
            }
            catch (Exception exception)
            {
                var result = await SSTException.GetException(exception);
                return result;
            }
        }
    }
}

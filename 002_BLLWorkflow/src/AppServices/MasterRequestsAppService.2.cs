/*
 * Manages the files and lookups attached to workflow master requests, and turns helpdesk requests
 * into work items. Attachments move from the current user's temporary archive folder into a
 * per-request folder. Each save then prunes that folder so it holds only the files the request
 * still names. Files are read back as base64 or mail attachments for notifications and removed
 * from local disk or Azure storage according to a configuration flag. Helpdesk requests become
 * work items through the Azure DevOps REST API: the item is created first, then each attachment is
 * uploaded and linked to it, and finally the returned id and URL are saved and committed. Every
 * file name taken from a DTO passes through IsPlainFileName before it is combined into a path.
 */
using AutoMapper;
using BLL.Workflow._IAppServices;
using BLL.Workflow.Helper;
using DAL.Workflow;
using DAL.Workflow.Entities;
using Models.Workflow;
using Models.Workflow.BasicData.Dto;
using Models.Workflow.Enums;
using Models.Workflow.Helpdesk;
using Models.Workflow.Resource;
using DALTATO.Exceptions;
using DALTATO.Models.Dto;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using WfCommon = DAL.Workflow;

namespace BLL.Workflow.AppServices
{
    public partial class MasterRequestsAppService : WFCommonRequestFunctions, IMasterRequestsAppService, ILogData
    {
        /// <summary>
        /// Builds the condition list for one master request, choosing the English or Arabic
        /// condition name from the current language setting. A null code becomes 0 through
        /// GetValueOrDefault before the repository lookup.
        /// </summary>
        public List<MasterRequestsConditionDto> GetMasterRequestsCondition(int? masterRequestCode)
        {
            // Every returned row gets IsSelected = true, because the rows come from conditions
            // already stored against the request.
            var data = new List<MasterRequestsConditionDto>();
            var requestCondition = _unitOfWork.MasterRequestRepo.GetMasterRequestsCondition(masterRequestCode.GetValueOrDefault());
            foreach (WfMasterRequestsCondition wfMasterRequestsCondition in requestCondition)
                data.Add(new MasterRequestsConditionDto
                {
                    IsSelected = true,
                    PositionConditionCode = wfMasterRequestsCondition.PositionConditionCode,
                    ConditionName = (WfCommon.ApplicationContext.AppConfiguration.CurrentLanguage == Languages.English ? wfMasterRequestsCondition.PositionConditionCodeNavigaton.ConditionCodeNavgation.Name : wfMasterRequestsCondition.PositionConditionCodeNavigaton.ConditionCodeNavgation.Arabic_Name),
                    IsMandatory = wfMasterRequestsCondition.PositionConditionCodeNavigaton.IsMandatory,
                    MasterRequestConditionCode = wfMasterRequestsCondition.MasterRequestConditionCode,
                    ConditionCategoryCode = wfMasterRequestsCondition.PositionConditionCodeNavigaton.ConditionCodeNavgation.ConditioncategoryCode
                });
            return data;
        }

        /// <summary>
        /// Maps each stored signature file of the request to a DTO, taking StepNumber from the
        /// file's parent signature record.
        /// </summary>
        public List<WfMasterRequestsSignatureFilesDto> GetMasterRequestsSignatureFiles(int materRequestCode)
        {
            var requestsSignatureFiles = _unitOfWork.MasterRequestRepo.GetMasterRequestsSignatureFiles(materRequestCode);
            return requestsSignatureFiles.Select(p =>
            {
                return new WfMasterRequestsSignatureFilesDto
                {
                    FileName = p.FileName,
                    FileType = p.FileType,
                    MasterRequestSignatureCode = p.MasterRequestSignatureCode,
                    MasterRequestSignatureFileCode = p.MasterRequestSignatureFileCode,
                    StepNumber = p.MasterRequestsSignature.StepNumber
                };
            }).ToList();
        }

        /// <summary>
        /// Same mapping as GetMasterRequestsSignatureFiles, but it yields the output DTO type.
        /// </summary>
        public List<WfMasterRequestsSignatureFilesOutPutDto> GetMasterRequestsSignatureFilesOutPut(int materRequestCode)
        {
            var requestsSignatureFiles = _unitOfWork.MasterRequestRepo.GetMasterRequestsSignatureFiles(materRequestCode);
            return requestsSignatureFiles.Select(p =>
            {
                return new WfMasterRequestsSignatureFilesOutPutDto
                {
                    FileName = p.FileName,
                    FileType = p.FileType,
                    MasterRequestSignatureCode = p.MasterRequestSignatureCode,
                    MasterRequestSignatureFileCode = p.MasterRequestSignatureFileCode,
                    StepNumber = p.MasterRequestsSignature.StepNumber
                };
            }).ToList();
        }

        /// <summary>
        /// Moves a single uploaded file from the user's temporary folder into the request's
        /// attachment folder, then deletes every other file there. After a save the folder holds at
        /// most the one named file.
        /// </summary>
        public async Task SaveAttachment(WfMasterRequestDto model)
        {
            // A name holding a directory part, for example "..\\x.pdf", fails this check, so
            // nothing is moved or deleted.
            if (IsPlainFileName(model.FileName))
            {                
                LocalStorageManagement _localStorageManagement = new LocalStorageManagement();
                string destinationPath = _localStorageManagement.GetWorkFlowPathAttachment(model.MasterRequestCode.GetValueOrDefault(), (RequestType)model.RequestTypeCode);

                // The temp archive folder and the user folder name are joined by plain string
                // concatenation before the file name is combined.
                string sourceFile = Path.Combine(ApplicationContext.AppConfiguration.TempArchiveFolder + ApplicationContext.AppConfiguration.CurrentUserFolderName, model.FileName);
                string destinationFile = Path.Combine(destinationPath, model.FileName);
                // If the temp file is missing, the move is skipped but the pruning below still
                // runs. A file already in place is kept, and its stale siblings are removed.
                if (File.Exists(sourceFile))
                {
                    if (!Directory.Exists(destinationPath))
                    {
                        Directory.CreateDirectory(destinationPath);
                    }

                    // File.Move throws when the target exists, so an older copy with the same name
                    // is deleted first.
                    if (File.Exists(destinationFile))
                    {
                        File.Delete(destinationFile);
                    }

                    File.Move(sourceFile, destinationFile);
                }

                // Pruning runs after the move, so the newly moved file matches model.FileName and
                // survives.
                if (Directory.Exists(destinationPath))
                {
                    DirectoryInfo di = new DirectoryInfo(destinationPath);
                    FileInfo[] files = di.GetFiles();
                    foreach (FileInfo file in files)
                    {
                        if (model.FileName != file.Name)
                        {
                            file.Delete();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes a request's single attachment. The WFWorkedAzure configuration value, read as a
        /// boolean, decides between Azure storage and the local disk.
        /// </summary>
        public async Task RemoveAttachment(WfMasterRequest entity)
        {
            WfMasterRequestDto requestDto = _mapper.Map<WfMasterRequestDto>(entity);
            if (!string.IsNullOrEmpty(requestDto.FileName))
            {
                if (Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParametersCodes.WFWorkedAzure))))
                {
                    string accountName = ApplicationContext.AppConfiguration.WorkFlowFolder ?? "";
                    // The request code is zero-padded to seven digits and the type code to three,
                    // for example 42 and 5 give "0000042" and "005". These identify the Azure
                    // folder to delete.
                    string requestNumber = requestDto.MasterRequestCode.GetValueOrDefault().ToString("0000000");
                    AzureStorageManagement _azureStorageManagement = new AzureStorageManagement(AzureServicePlanEnum.Plan1, accountName, requestNumber, requestDto.RequestTypeCode.ToString("000"));
                    // On Azure the whole request folder is deleted, not only the named file.
                    await _azureStorageManagement.DeleteFolder();
                }
                else
                {
                    LocalStorageManagement _localStorageManagement = new LocalStorageManagement();
                    string destinationPath = _localStorageManagement.GetWorkFlowPathAttachment(requestDto.MasterRequestCode.GetValueOrDefault(), (RequestType)requestDto.RequestTypeCode);

                    string destinationFile = Path.Combine(destinationPath, requestDto.FileName);
                    // Locally only the named file is deleted, and only when its name is plain and
                    // the file exists.
                    if (IsPlainFileName(requestDto.FileName) && File.Exists(destinationFile))
                    {
                        File.Delete(destinationFile);
                    }
                }
            }
        }

        /// <summary>
        /// Moves every listed file from the user's temp folder into the request folder. It then
        /// deletes any file in that folder that no list entry names, so the folder mirrors the
        /// list.
        /// </summary>
        public async Task SaveAttachmentListFiles(WfMasterRequestDto model)
        {
            if (model.WfMasterRequestsFiles?.Any() == true)
            {
                // Entries with an empty name are removed from the caller's list itself, so they
                // also drop out of the pruning comparison below.
                model.WfMasterRequestsFiles.RemoveAll(x => string.IsNullOrEmpty(x.FileName));
                string sourceFile;

                LocalStorageManagement _localStorageManagement = new LocalStorageManagement();
                string destinationPath = _localStorageManagement.GetWorkFlowPathAttachment(model.MasterRequestCode.GetValueOrDefault(), (RequestType)model.RequestTypeCode);

                model.WfMasterRequestsFiles.ForEach(p =>
                {
                    // Entries with non-plain names are skipped for the move but stay in the list.
                    if (!IsPlainFileName(p.FileName))
                        return;
                    sourceFile = Path.Combine(ApplicationContext.AppConfiguration.TempArchiveFolder, ApplicationContext.AppConfiguration.CurrentUserFolderName, p.FileName);
                    string destinationFile = Path.Combine(destinationPath, p.FileName);
                    if (File.Exists(sourceFile))
                    {
                        if (!Directory.Exists(destinationPath))
                        {
                            Directory.CreateDirectory(destinationPath);
                        }

                        if (File.Exists(destinationFile))
                        {
                            File.Delete(destinationFile);
                        }

                        File.Move(sourceFile, destinationFile);
                    }
                });

                // Pruning compares exact file names against the cleaned list. A file the list no
                // longer mentions, for example one removed in the UI, is deleted.
                if (Directory.Exists(destinationPath))
                {
                    DirectoryInfo di = new DirectoryInfo(destinationPath);
                    FileInfo[] files = di.GetFiles();
                    foreach (FileInfo file in files)
                    {
                        if (!model.WfMasterRequestsFiles.Where(p => p.FileName == file.Name).Any())
                            file.Delete();
                    }
                }
            }
        }

        /// <summary>
        /// Adds the request's files to a mail attachment list, but only for leave requests. For any
        /// other type, or when there are no files, it returns null instead of the passed list.
        /// </summary>
        protected async Task<List<System.Net.Mail.Attachment>> CheckGetAttachmentTomail(WfMasterRequestDto requestDto, List<System.Net.Mail.Attachment> attachments, bool isAddMode = false)
        {

            bool IsAttachmentList = false;

            if (requestDto.RequestTypeCode == (int)RequestType.LeaveRequest)
                IsAttachmentList = true;

            // The Any() and Count() > 0 checks test the same thing. Either one alone rejects an
            // empty list.
            if (IsAttachmentList && requestDto.WfMasterRequestsFiles != null && requestDto.WfMasterRequestsFiles.Any() && requestDto.WfMasterRequestsFiles.Count() > 0)
            {
                // Outside add mode the base64 content is first loaded from the request folder. In
                // add mode the Filebase64 values already on the DTO are used as they are.
                if (!isAddMode)
                    GetAttachmentListFiles(requestDto);

                requestDto.WfMasterRequestsFiles.ForEach(p =>
                {
                    // Entries whose content could not be loaded keep an empty Filebase64 and are
                    // left out of the mail.
                    if (!string.IsNullOrEmpty(p.Filebase64))
                    {
                        MemoryStream ms = new MemoryStream(Convert.FromBase64String(p.Filebase64));
                        System.Net.Mail.Attachment attachment = new System.Net.Mail.Attachment(ms, p.FileName);
                        attachments.Add(attachment);
                    }
                });
            }
            else
                attachments = null;

            return attachments;
        }

        /// <summary>
        /// Collects mail attachments for a custom decision request signature. These are the current
        /// signature's own files, then the output files of the request's other signatures, then any
        /// file linked through the follow request.
        /// </summary>
        protected List<System.Net.Mail.Attachment> GetAttachmentSigTomail(WfMasterRequestDto requestDto, WfMasterRequestsSignatureDto model)
        {
            var attachments = new List<System.Net.Mail.Attachment>();
            var IsAttachment = false;

            if (requestDto.RequestTypeCode == (int)RequestType.CustomDecisionRequest)
                IsAttachment = true;

            if (IsAttachment)
            {
                // The step number of the current signature selects the per-step folder that holds
                // its files.
                int signStepNumber = _unitOfWork.MasterRequestRepo.GetSignatureStepNumber(model.MasterRequestSignatureCode);

                var _localStorageManagement = new LocalStorageManagement();
                if (model.MasterRequestsSignatureFiles?.Any() == true)
                {

                    model.MasterRequestsSignatureFiles.ForEach(p =>
                    {
                        if (IsPlainFileName(p.FileName))
                        {
                            // This Attachment constructor opens the file by path. The other
                            // signatures' files below are instead read fully into memory first.
                            System.Net.Mail.Attachment attachment = new System.Net.Mail.Attachment(Path.Combine(_localStorageManagement.GetWorkFlowPathAttachmentForSignature(model.MasterRequestCode, (RequestType)model.RequestTypeCode, signStepNumber), p.FileName));
                            attachments.Add(attachment);
                        }
                    });
                }

                // The current signature's files are excluded here because they were already
                // attached above. This keeps each file from being sent twice.
                List<WfMasterRequestsSignatureFilesOutPutDto> masterRequestOutPutsSignatureFiles = GetOutPutMasterRequestsSignatureFiles(requestDto.MasterRequestCode.GetValueOrDefault())
                                                                                                    ?.Where(x => x.MasterRequestSignatureCode != model.MasterRequestSignatureCode)?.ToList();
                if (masterRequestOutPutsSignatureFiles?.Any() == true)
                {
                    masterRequestOutPutsSignatureFiles.ForEach(p =>
                    {
                        var signatureStorageManagement = new LocalStorageManagement();
                        // Each other signature's files live in the folder of that signature's own
                        // step number, not the current one.
                        string sourceFile = signatureStorageManagement.GetWorkFlowPathAttachmentForSignature(model.MasterRequestCode, (RequestType)model.RequestTypeCode, p.StepNumber);
                        if (IsPlainFileName(p.FileName) && File.Exists(Path.Combine(sourceFile, p.FileName)))
                        {
                            MemoryStream ms = new MemoryStream(File.ReadAllBytes(Path.Combine(sourceFile, p.FileName)));
                            System.Net.Mail.Attachment attachment = new System.Net.Mail.Attachment(ms, p.FileName);
                            attachments.Add(attachment);
                        }
                    });
                }
            }

            // For custom decision requests a record is fetched from SalaryAdvanceRequestRepo by
            // the master request code. Its follow request code then locates a follow-request
            // folder whose name is the code padded to seven digits.
            if (requestDto.RequestTypeCode == (int)RequestType.CustomDecisionRequest)
            {
                var SalaryAdvanceRequest = _unitOfWork.SalaryAdvanceRequestRepo.GetById(requestDto.MasterRequestCode.GetValueOrDefault());

                var followRequestCode = SalaryAdvanceRequest.SalaryAdvanceRequestNavigations.FollowRequestCode;
                var followRequest = _unitOfWork.FollowRequestRepo.GetById(followRequestCode);


                if (followRequest.SalaryAdvanceAttachment != null)
                {
                    string followRequestDestinationPath = ApplicationContext.AppConfiguration.BranchWorkFlowFolder + "/FollowRequest" + $"/{followRequestCode.ToString("0000000")}";
                    // The lookup on disk uses the stored attachment name without its extension,
                    // while the mail attachment is labelled with the full stored name.
                    string filename = Path.GetFileNameWithoutExtension(followRequest.SalaryAdvanceAttachment);
                    if (File.Exists(Path.Combine(followRequestDestinationPath, filename)))
                    {
                        MemoryStream ms = new MemoryStream(File.ReadAllBytes(Path.Combine(followRequestDestinationPath, filename)));
                        System.Net.Mail.Attachment attachment = new System.Net.Mail.Attachment(ms, followRequest.SalaryAdvanceAttachment);
                        attachments.Add(attachment);
                    }
                }
            }

            // An empty result is returned as null, matching CheckGetAttachmentTomail.
            if (!attachments.Any())
                return null;

            return attachments;
        }

        /// <summary>
        /// Fills Filebase64 on each listed file from the request folder. Any exception is caught
        /// and ignored, so the caller keeps whatever values were set before the failure.
        /// </summary>
        public void GetAttachmentListFiles(WfMasterRequestDto masterRequestDto)
        {
            try
            {
                if (masterRequestDto.WfMasterRequestsFiles?.Any() == true)
                {

                    GetAttachmentNotAzureListFiles(masterRequestDto, masterRequestDto.RequestTypeCode, masterRequestDto.MasterRequestCode);

                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Reads each plain-named file that exists in the request folder and stores its bytes as
        /// base64 on the matching DTO entry. Missing files leave their entry unchanged.
        /// </summary>
        private void GetAttachmentNotAzureListFiles(WfMasterRequestDto wfMasterRequestsFile, int requestTypeCode, int? masterRequestCode)
        {
            LocalStorageManagement _localStorageManagement = new LocalStorageManagement();
            string destinationPath = _localStorageManagement.GetWorkFlowPathAttachment(masterRequestCode.GetValueOrDefault(), (RequestType)requestTypeCode);

            wfMasterRequestsFile.WfMasterRequestsFiles.ForEach(p =>
                {
                    if (!IsPlainFileName(p.FileName))
                        return;
                    string destinationFile = Path.Combine(destinationPath, p.FileName);
                    if (File.Exists(destinationFile))
                    {
                        var bytes = _localStorageManagement.ReadFile(destinationFile);
                        p.Filebase64 = Convert.ToBase64String(bytes, 0, bytes.Length);
                    }
                });
        }

        /// <summary>
        /// Accepts only a bare file name: not empty, no directory part, not "." or "..", and no
        /// characters invalid in file names. For example "a.pdf" passes, but "sub/a.pdf" fails
        /// because GetFileName returns just "a.pdf".
        /// </summary>
        private static bool IsPlainFileName(string fileName)
        {
            return !string.IsNullOrEmpty(fileName)
                && fileName == Path.GetFileName(fileName)
                && fileName != "." && fileName != ".."
                && fileName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        /// <summary>
        /// Removes all files of a request, but only when the entity lists at least one. On Azure it
        /// deletes the request folder, and locally it deletes the whole attachment directory
        /// recursively.
        /// </summary>
        public async Task RemoveAttachmentListFiles(WfMasterRequest entity)
        {
            if (entity.WfMasterRequestsFiles?.Any() == true)
            {
                if (Convert.ToBoolean(_unitOfWork.ConfigParametersRepo.GetConfigParameterValueByKey(Convert.ToString(ConfigParametersCodes.WFWorkedAzure))))
                {
                    string accountName = ApplicationContext.AppConfiguration.WorkFlowFolder ?? "";
                    string requestNumber = entity.MasterRequestCode.ToString("0000000");
                    AzureStorageManagement _azureStorageManagement = new AzureStorageManagement(AzureServicePlanEnum.Plan1, accountName, requestNumber, entity.RequestTypeCode.ToString("000"));
                    await _azureStorageManagement.DeleteFolder();
                }
                else
                {
                    LocalStorageManagement _localStorageManagement = new LocalStorageManagement();
                    string destinationPath = _localStorageManagement.GetWorkFlowPathAttachment(entity.MasterRequestCode, (RequestType)entity.RequestTypeCode);

                    if (Directory.Exists(destinationPath))
                    {
                        Directory.Delete(destinationPath, true);
                    }
                }
            }
        }

        /// <summary>
        /// Produces the same output DTOs as GetMasterRequestsSignatureFilesOutPut.
        /// GetAttachmentSigTomail uses this list to find the other signatures' files.
        /// </summary>
        public List<WfMasterRequestsSignatureFilesOutPutDto> GetOutPutMasterRequestsSignatureFiles(int materRequestCode)
        {
            var requestsSignatureFiles = _unitOfWork.MasterRequestRepo.GetMasterRequestsSignatureFiles(materRequestCode);
            return requestsSignatureFiles.Select(p =>
            {
                return new WfMasterRequestsSignatureFilesOutPutDto
                {
                    FileName = p.FileName,
                    FileType = p.FileType,
                    MasterRequestSignatureCode = p.MasterRequestSignatureCode,
                    MasterRequestSignatureFileCode = p.MasterRequestSignatureFileCode,
                    StepNumber = p.MasterRequestsSignature.StepNumber
                };
            }).ToList();
        }

        /// <summary>
        /// Fixed lookup of helpdesk types with localized labels, built anew on each call.
        /// </summary>
        public List<LookupDto> GetHelpdeskTypeList()
        {

            var HelpdeskTypeList = new List<LookupDto>()
            {
                new LookupDto(){ LookupCode=(int)HelpdeskType.Bug, LookupName= WorkflowCommonRes.HelpdeskTypeBugLabel },
                new LookupDto(){ LookupCode=(int)HelpdeskType.Task, LookupName=WorkflowCommonRes.HelpdeskTypeTaskLabel },

            };
            return HelpdeskTypeList;
        }

        /// <summary>
        /// The none status is listed with an empty name, so an unmapped work item status shows as a
        /// blank label instead of failing the lookup.
        /// </summary>
        public List<LookupDto> GetHelpdeskStatusList()
        {
            var HelpdeskStatusList = new List<LookupDto>()
            {
                new LookupDto(){ LookupCode=(int)HelpdeskStatus.none, LookupName= string.Empty},
                new LookupDto(){ LookupCode=(int)HelpdeskStatus.Open, LookupName= WorkflowCommonRes.HelpdeskStatusOpenLabel },
                new LookupDto(){ LookupCode=(int)HelpdeskStatus.InProgress, LookupName=WorkflowCommonRes.HelpdeskStatusInProgressLabel },
                new LookupDto(){ LookupCode=(int)HelpdeskStatus.WaitingPublish, LookupName=WorkflowCommonRes.HelpdeskStatusWaitingPublishLabel },

                new LookupDto(){ LookupCode=(int)HelpdeskStatus.Closed, LookupName=WorkflowCommonRes.HelpdeskStatusClosedLabel },
                new LookupDto(){ LookupCode=(int)HelpdeskStatus.Rejected, LookupName=WorkflowCommonRes.HelpdeskStatusRejectedLabel },
            };
            return HelpdeskStatusList;
        }

        /// <summary>
        /// The code is expected to be one of the listed values, since the name is read straight
        /// from the FirstOrDefault result.
        /// </summary>
        public string GetHelpdeskTypeName(int code)
        {
            return GetHelpdeskTypeList().FirstOrDefault(x => x.LookupCode == code).LookupName;
        }

        public string GetHelpdeskStatusName(int code)
        {
            return GetHelpdeskStatusList().FirstOrDefault(x => x.LookupCode == code).LookupName;
        }

        /// <summary>
        /// Maps a work item state text to a helpdesk status, ignoring case, so "Active" and
        /// "active" both give InProgress. Any text not listed maps to none.
        /// </summary>
        public int HelpdeskRequestMapWorkItemStatusToHelpdeskStatusEnum(string workItemStatusText)
        {
            return workItemStatusText.ToLower() switch
            {
                "new" => (int)HelpdeskStatus.Open,
                "active" => (int)HelpdeskStatus.InProgress,
                "resolved" => (int)HelpdeskStatus.WaitingPublish,
                "closed" => (int)HelpdeskStatus.Closed,
                "rejected" => (int)HelpdeskStatus.Rejected,
                _ => (int)HelpdeskStatus.none
            };
        }

        /// <summary>
        /// Creates a work item from a helpdesk request by sending a JSON Patch document to Azure
        /// DevOps. After that it uploads and links each attachment, then stores the new item's id
        /// and URL and commits. Any exception is rethrown as CustomException carrying only the
        /// message.
        /// </summary>
        public async Task<int> CreateWorkItemAsync(int masterRequestCode)
        {
            try
            {
                var _httpClient = CreateConfiguredHttpClient();

                var _helpdeskRequest = _unitOfWork.HelpdeskRequestRepo.GetDetails(masterRequestCode);
                var _helpdeskRequestDto = _mapper.Map<WfMasterRequestDto>(_helpdeskRequest);
                // The helpdesk type enum name becomes the work item type in the URL, for example
                // Bug. The "$" before it is the REST API's marker for a type name.
                var _helpdeskTypeName = ((WfCommon.HelpdeskType)_helpdeskRequestDto.HelpdeskRequestNavigation.HelpdeskTypeCode).ToString();
                if (_helpdeskRequestDto.WfMasterRequestsFiles.Count() != 0)
                {
                    // File content is loaded from disk here because the mapped DTO carries names
                    // but not base64 data.
                    GetAttachmentListFiles(_helpdeskRequestDto);
                }

                var _HelpdeskUrl = $"https://dev.azure.com/{_organization}/{_project}/_apis/wit/workitems/${_helpdeskTypeName}?api-version=7.0";
                var _appModuleNameAr = _unitOfWork.WfCommenRepo.GetAppModuleById(_helpdeskRequestDto.HelpdeskRequestNavigation.AppModuleCode)?.Name;
                // Each file's base64 is decoded back to bytes for upload. Size holds the length of
                // the base64 text.
                var attachments = _helpdeskRequestDto.WfMasterRequestsFiles
                                    .Select(p => new AttachmentFile
                                    {
                                        FileName = p.FileName,
                                        Content = Convert.FromBase64String(p.Filebase64),
                                        Size = p.Filebase64.Length
                                    }).ToList();

                // Each entry is one JSON Patch "add" operation setting a work item field. The
                // title combines the client's Arabic name, the request code and the request title.
                var _data = new List<object>{
                    new { op = "add", path = "/fields/System.Title", value = $"{ApplicationContext.ConnectionManager.Client.ClientNameAr} - {masterRequestCode} - {_helpdeskRequestDto.HelpdeskRequestNavigation.Title}" },
                    new { op = "add", path = "/fields/System.Description", value = _helpdeskRequest.Notes },
                    new { op = "add", path = "/fields/System.Tags", value ="Helpdesk Request" },
                    new { op = "add", path = "/fields/System.AssignedTo", value = ApplicationContext.ConnectionManager.CountryCode == "EG" ? "support.agent@mail.example" : "support.agent@mail.example" },
                    new { op = "add", path = "/fields/Custom.Customers", value = "General" },
                    new { op = "add", path = "/fields/Custom.Modules", value = _appModuleNameAr },
                };
                // Repro steps is a field of the Bug type only, so it is added just for bugs.
                if (_helpdeskTypeName == "Bug")
                {
                    _data.Add(
                        new { op = "add", path = "/fields/Microsoft.VSTS.TCM.ReproSteps", value = _helpdeskRequestDto.Notes }
                    );
                }
                // Azure DevOps expects the application/json-patch+json media type for work item
                // creation. The camel-case policy is applied when serializing the operations.
                var _content = new StringContent(JsonSerializer.Serialize(_data, new JsonSerializerOptions { PropertyNamingPolicy = JsonNamingPolicy.CamelCase })
                                                    , System.Text.Encoding.UTF8
                                                    , "application/json-patch+json");
                var jsondata = JsonSerializer.Serialize(_data, new JsonSerializerOptions { WriteIndented = true });
                var response = await _httpClient.PatchAsync(_HelpdeskUrl, _content);
                if (!response.IsSuccessStatusCode)
                {
                    var erroreResponse = await response.Content.ReadAsStringAsync();

                }
                var _json = await response.Content.ReadAsStringAsync();
                var _workItemResult = JsonSerializer.Deserialize<WorkItemResult>(_json, new JsonSerializerOptions { PropertyNameCaseInsensitive = true });

                // Attachments are uploaded and the work item data stored only when creation
                // succeeded. Otherwise the call goes straight to Commit.
                if (response.IsSuccessStatusCode)
                {
                    if (attachments != null && attachments.Any())
                    {
                        foreach (var item in attachments)
                        {
                            // Each attachment has its own try, so a failed upload or link skips
                            // only that file and does not stop the rest or the final update.
                            try
                            {
                                using (var fileStream = new MemoryStream(item.Content))
                                {
                                    // The upload returns a URL, and a second call links that URL
                                    // to the newly created work item.
                                    var attachmentUrl = await UploadAttachmentAsync(fileStream, item.FileName);
                                    await AddAttachmentToWorkItemAsync(_workItemResult.Id, attachmentUrl.Url, $"Attachment: {item.FileName}");
                                    fileStream.Dispose();
                                }
                            }
                            catch (Exception)
                            {

                            }
                        }
                    }
                    // Saves the work item id and URL against the request, with the value 1 passed
                    // alongside them.
                    _unitOfWork.HelpdeskRequestRepo.UpdateWorkItemData(masterRequestCode, _workItemResult.Id, 1, _workItemResult.Url);

                }
                return _unitOfWork.Commit();
            }
            catch (Exception ex)
            {
                throw new CustomException(ex.Message);
            }
        }

        /// <summary>
        /// Uploads a stream as a work item attachment and returns the parsed result holding its
        /// URL. EnsureSuccessStatusCode throws on a non-success reply, and the bare rethrow passes
        /// that to the caller with its stack intact.
        /// </summary>
        private async Task<AttachmentResult> UploadAttachmentAsync(Stream fileStream, string fileName)
        {
            try
            {
                var _httpClient = CreateConfiguredHttpClient();

                // The file name is escaped because it travels in the query string, where
                // characters such as spaces or "&" would break the URL.
                var url = $"https://dev.azure.com/{_organization}/{_project}/_apis/wit/attachments?fileName={Uri.EscapeDataString(fileName)}&api-version=7.0";
                using (var content = new StreamContent(fileStream))
                {
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");

                    var response = await _httpClient.PostAsync(url, content);
                    response.EnsureSuccessStatusCode();

                    var responseBody = await response.Content.ReadAsStringAsync();
                    var attachmentResult = JsonSerializer.Deserialize<AttachmentResult>(responseBody, new JsonSerializerOptions { PropertyNameCaseInsensitive = true });

                    return attachmentResult;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }    
    }
}

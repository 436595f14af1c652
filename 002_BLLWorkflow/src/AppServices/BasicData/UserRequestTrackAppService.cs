/*
 * Manages the links between users and workflow tracks for request types. Reads build
 * WfEmployeeTrackDto values whose display names follow the current language. GetForSave assembles
 * the security groups, the tracks for request type 28, and either the stored link or a new one
 * preset to that type. Save and Remove first copy LogData onto the shared unit of work, then
 * change WfEmployeeTrackRepo and commit. Save refuses the link when the store-track check fails.
 */
using AutoMapper;
using DAL.Workflow;
using DAL.Workflow.Entities;
using Models.Workflow;
using Models.Workflow.BasicData.Resource;
using SST.Exceptions;
using System.Collections.Generic;
using System.Linq;
using BLL.Workflow._IAppServices;
using BLL.Workflow._IAppServices.BasicData;

namespace BLL.Workflow.AppServices.BasicData
{
    /// <summary>
    /// Implements ILogData as well, so that Save and Remove can pass the caller's LogData on to the
    /// unit of work.
    /// </summary>
    public class UserRequestTrackAppService : IUserRequestTrackAppService, ILogData
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork _unitOfWork;
        /// <summary>
        /// ميانات اللوج اللي هترسل 
        /// </summary>
        public LogData LogData { get; set; }
        public UserRequestTrackAppService(IUnitOfWork unitOfWork, IMapper mapper)
        {
            _unitOfWork = unitOfWork;
            _mapper = mapper;
        }

        public List<WfEmployeeTrackDto> GetAllUserTrack(int? userId)
        {
            // Each row needs three separate repository lookups: a user, a request type and a
            // track. CurrentLanguage decides whether the Arabic or the English name is used. A
            // null UserId or TrackId is looked up as 0, and TrackId 0 is also written into the
            // DTO.
            var r = (_unitOfWork.WfEmployeeTrackRepo.GetAllUserTrack(userId)).Select(s => new WfEmployeeTrackDto
            {
                UserId = s.UserId,
                UserName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? _unitOfWork.SecurityUserRepo.GetById(s.UserId ?? 0).Arabic_Name : _unitOfWork.SecurityUserRepo.GetById(s.UserId ?? 0).Name,
                EmployeeTrackId = s.EmployeeTrackId,
                RequestTypeId = s.RequestTypeId,
                RequestTypeName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? _unitOfWork.RequestTypeRepo.GetById(s.RequestTypeId).Result.RequestTypeName : _unitOfWork.RequestTypeRepo.GetById(s.RequestTypeId).Result.RequestTypeNameEn,
                TrackId = s.TrackId ?? 0,
                TrackName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? _unitOfWork.TrackRepo.GetById(s.TrackId ?? 0).TrackName : _unitOfWork.TrackRepo.GetById(s.TrackId ?? 0).TrackNameEn,
            }).ToList();




            return r;
        }

        public CustomUserTrackRequestGetSaveDto GetForSave(int? id, int userId)
        {
            var result = new CustomUserTrackRequestGetSaveDto();
            // Groups are fetched for the given userId, the same call that GetAllSecGroup makes.
            var secGroup = _unitOfWork.SecurityGroupRepo.GetAll(userId);
            result.Groups = _mapper.Map<List<SecurityGroupDto>>(secGroup);
            // Only tracks of request type 28 are offered, which matches the RequestTypeId that a
            // new link is given below.
            result.StoreTrackRequest = _unitOfWork.TrackRepo.GetTracksByRequestType(28).Select(p => new WfTrackDto
            {
                TrackId = p.TrackId,
                TrackName = p.TrackName,
                TrackNameEn = p.TrackNameEn
            }).ToList();

            if (id != null)
            {
                // For an existing link, GroupId is filled in after mapping from the linked user's
                // SecurityGroupCode. A null UserId is looked up as 0.
                result.UserTrack = _mapper
                    .Map<WfEmployeeTrackDto>(_unitOfWork.WfEmployeeTrackRepo.GetById(id ?? 0));
                result.UserTrack.GroupId = _unitOfWork.SecurityUserRepo.GetById(result.UserTrack.UserId ?? 0).SecurityGroupCode;
            }
            else
            {
                result.UserTrack = new WfEmployeeTrackDto();
                result.UserTrack.RequestTypeId = 28; // طلب مخزن استعمال شخصي
            }
            return result;
        }

        public bool Save(WfEmployeeTrackDto userTrack)
        {
            _unitOfWork.LogData = LogData;

            // Saving goes ahead only when UserNotHaveStoreTrack returns true for this link id and
            // user. Otherwise a CustomException carrying TrackRes.UserHaveStoreRequestTrack is
            // thrown and nothing is committed.
            var notHaveStore = _unitOfWork.WfEmployeeTrackRepo.UserNotHaveStoreTrack(userTrack.EmployeeTrackId, userTrack.UserId ?? 0 );
            if (notHaveStore)
            {
                // A null EmployeeTrackId marks a new link, which is added. Any value means an
                // existing link, which is edited.
                if (userTrack.EmployeeTrackId != null)
                {
                    var result = _mapper.Map<WfEmployeeTrack>(userTrack);
                    _unitOfWork.WfEmployeeTrackRepo.Edit(result);
                }
                else
                {
                    var result = _mapper.Map<WfEmployeeTrack>(userTrack);
                    _unitOfWork.WfEmployeeTrackRepo.Add(result);
                }

            }
            else
            {
                throw new CustomException(TrackRes.UserHaveStoreRequestTrack);
            }

            // Returns true only when Commit reports more than zero, so a commit that changes
            // nothing yields false.
            return _unitOfWork.Commit() > 0;
        }

        public int Remove(int id)
        {
            _unitOfWork.LogData = LogData;
            var result = _unitOfWork.WfEmployeeTrackRepo.GetById(id);
            // A missing id ends in a CustomException before anything is removed or committed.
            if (result == null)
            {
                throw new CustomException(BasicDataRes.NotExistdata);
            }
            _unitOfWork.WfEmployeeTrackRepo.Remove(result);
            return _unitOfWork.Commit();
        }
        public List<SecurityGroupDto> GetAllSecGroup(int userId)
        {
            var secGroup = _unitOfWork.SecurityGroupRepo.GetAll(userId);
            return _mapper.Map<List<SecurityGroupDto>>(secGroup);
        }
        public WfEmployeeTrackDto GetUserRequestTrackByLocationCode(int userId, byte locationCode, int requestTypeId)
        {
            // Two lookups must both succeed: the user's link at this location, and the track for
            // this request type and location. If either returns null, a CustomException is thrown.
            var user = _unitOfWork.WfEmployeeTrackRepo.GetUserByLocationCode(userId, locationCode);
            var track = _unitOfWork.TrackRepo.GetTracksByRequestTypeAndLocation(locationCode, requestTypeId);

            if (user is null || track is null)
            {
                throw new CustomException(TrackRes.MsgTrackLocationUserNotExist);
            }
            // Unlike GetAllUserTrack, the names here come from navigation properties on the loaded
            // entities rather than from extra repository calls. Both EmployeeTrackId and TrackId
            // are set to track.TrackId.
            return new WfEmployeeTrackDto
            {
                UserId = userId,
                UserName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? user.SecurityUserCodeNavigation.Arabic_Name : user.SecurityUserCodeNavigation.Name,
                EmployeeTrackId = track.TrackId,
                RequestTypeId = requestTypeId,
                RequestTypeName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? track.RequestType.RequestTypeName : track.RequestType.RequestTypeNameEn,
                TrackId = track.TrackId,
                TrackName = ApplicationContext.AppConfiguration.CurrentLanguage == Languages.Arabic ? track.TrackName : track.TrackNameEn,
            };
        }
    }
}

/*
 * Reads workflow tracks by a nullable id, as all tracks of a request type, or as one track by
 * location and request type.
 */
using DAL.Workflow.Entities;
using System.Collections.Generic;

namespace DAL.Workflow.IRepositories
{
    public interface ITrackRepo
    {
        WfTrack GetById(int? id);
        List<WfTrack> GetTracksByRequestType(int requestTypeId);
        WfTrack GetTracksByRequestTypeAndLocation(byte locationCode, int requestTypeId);
    }
}

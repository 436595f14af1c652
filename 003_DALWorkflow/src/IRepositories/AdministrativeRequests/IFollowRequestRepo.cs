/*
 * Reads one FollowRequest by id, returning the detail entity itself.
 */
using DAL.Workflow.Entities.AdministrativeRequests;

namespace DAL.Workflow.IRepositories.AdministrativeRequests
{
    public interface IFollowRequestRepo
    {
        FollowRequest GetById(int id);
    }
}

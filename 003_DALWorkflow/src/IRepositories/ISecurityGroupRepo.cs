/*
 * Declares one list of security groups for a user id.
 */
using DAL.Workflow.Entities;
using System.Collections.Generic;

namespace DAL.Workflow.IRepositories
{
    public interface ISecurityGroupRepo
    {
        List<SecurityGroup> GetAll(int userId);
    }
}

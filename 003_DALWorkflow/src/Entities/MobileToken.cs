/*
 * Declares a stored token string for a user id, together with its creation date.
 */
using System;
namespace DAL.Workflow.Entities
{
    public class MobileToken
    {
        public int MobileTokenCode { get; set; }
        public int UserId { get; set; }
        public string Token { get; set; }
        public DateTime CreationDate { get; set; }
    }
}

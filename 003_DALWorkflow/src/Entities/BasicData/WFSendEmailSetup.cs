/*
 * Declares the e-mail sending setup entity, keyed by SendEmailSetupCode only.
 */
namespace DAL.Workflow.Entities.BasicData
{
    public class WFSendEmailSetup
    {
        public int SendEmailSetupCode { get; set; }
    }
}

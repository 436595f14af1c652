namespace DAL.Workflow.Entities.General
{
    /// <summary>
    /// Has no set on WorkflowContext; it joins the model through FingerAreaRegionConfig.
    /// </summary>
    public class FingerAreaRegion
    {
        public int FingerAreaRegionCode { get; set; }
    }
}

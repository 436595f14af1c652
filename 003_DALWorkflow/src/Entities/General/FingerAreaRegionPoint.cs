namespace DAL.Workflow.Entities.General
{
    /// <summary>
    /// Has no set on WorkflowContext; it joins the model through FingerAreaRegionPointConfig.
    /// </summary>
    public class FingerAreaRegionPoint
    {
        public int FingerAreaRegionPointCode { get; set; }
    }
}

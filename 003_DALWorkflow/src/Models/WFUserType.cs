namespace DAL.Workflow.Models
{
    /// <summary>
    /// User types of track steps as the resignation request reads them: the direct manager (the
    /// section manager) and the level step, which names no approver and is passed over. The
    /// level's number was chosen here and must match the production UserTypes row.
    /// </summary>
    public enum WFUserType
    {
        Direct = UserTypeEnum.SectionManager,
        Level = 16
    }
}

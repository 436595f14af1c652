namespace DAL.Workflow.Models
{
    /// <summary>
    /// ConfigParameter keys read by name, and the AddOrganizationStructureFrom value of the colleges
    /// structure (68), under which a transfer takes no Org4 to Org9 chain and a Location has a manager.
    /// </summary>
    public enum ConfigParameterEnum
    {
        AddOrganizationStructureFrom = 1,
        OrganizationStructureForColleges = 68,
        AlternateReceiveEmail,
        WhatsAppAlternateMobileNumber,
        SendWhatsAppMessageSetting,
        WFHirarchyTypeRealated
    }
}

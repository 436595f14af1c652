namespace Models.Workflow
{
    /// <summary>
    /// The hierarchy (config value WFHirarchyTypeRealated) that a payment request's HirarchyCode names.
    /// </summary>
    public enum HirarchyType
    {
        Management = 1,
        Section = 2,
        Department = 3,
    }
}

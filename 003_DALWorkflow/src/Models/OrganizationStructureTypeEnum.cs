/*
 * Names the kinds of unit or role as short codes. The underlying type is short, to match the
 * column the codes are stored in.
 */
namespace DAL.Workflow.Models
{
    /// <summary>
    /// The kind of organisation unit or role whose holder a request replaces
    /// (WF_ReplacementOrganizationStructures.OrganizationStructureTypeCode).
    /// </summary>
    public enum OrganizationStructureTypeEnum : short
    {
        /// <summary>
        /// Values run without gaps from 1 to 27. A stored 0, or any short above 27, casts to a
        /// value with no name.
        /// </summary>
        SectionAdmin = 1,
        SectionAdmin2 = 2,
        Section = 3,
        Section2 = 4,
        Department = 5,
        Division = 6,
        ChiefAccountantCode = 7,
        FinancialControler = 8,
        PersonalManagerCode = 9,
        HrmanagerCode = 10,
        GeneralManagerCode = 11,
        GovernmentRelationsOfficer = 12,
        DirectorOfHumanResourcesCode = 13,
        AccountantCode = 14,
        PayrollCode = 15,
        InformationTechnologyCode = 16,
        AccountsPayable1Code = 17,
        AccountsPayable2Code = 18,
        GeneralType = 19,
        Project = 20,
        Fleetiveness = 21,
        /// <summary>
        /// Org4 to Org9 take 22 to 27, the chain that ConfigParameterEnum ties to the colleges
        /// structure.
        /// </summary>
        Org4 = 22,
        Org5 = 23,
        Org6 = 24,
        Org7 = 25,
        Org8 = 26,
        Org9 = 27
    }
}

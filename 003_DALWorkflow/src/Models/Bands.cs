namespace DAL.Workflow.Models
{
    /// <summary>
    /// Salary bands (Basis.BandCode) by name: the basic salary is BasisEnum.Basic.
    /// </summary>
    public enum Bands
    {
        BasicSalary = BasisEnum.Basic
    }
}

namespace DAL.Workflow.Models
{
    /// <summary>
    /// Salary bands by code (table Basis); the basic salary is band 1.
    /// </summary>
    public enum BasisEnum
    {
        Basic = 1
    }
}

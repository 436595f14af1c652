// Stands in for the licence setting of EPPlus 5 and later (ExcelPackage.LicenseContext), which the
// overtime upload sets before it opens a workbook. The program uses EPPlus 4.5.3.3 (LGPL), which
// has no licence setting: the value is kept and nothing depends on it.
namespace OfficeOpenXml
{
    public enum LicenseContext
    {
        NonCommercial,
        Commercial
    }

    public static class ExcelPackageLicense
    {
        private static LicenseContext? _licenseContext;

        extension(ExcelPackage)
        {
            public static LicenseContext? LicenseContext
            {
                get => _licenseContext;
                set => _licenseContext = value;
            }
        }
    }
}

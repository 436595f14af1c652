// Stands in for the maker's SharedKernel.Global.Helper.CalenderPriority: which calendar comes first.
// Hijri is 0, the plain conversion (DateUtilities.ConvertDateToHijri with no day shift).
namespace SharedKernel.Global.Helper
{
    public enum CalenderPriority : byte
    {
        Hijri = 0,
        Gregorian = 1
    }
}

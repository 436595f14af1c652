/*
 * Declares MobileTheme, an entity that carries only its int key.
 */
namespace DAL.Workflow.Entities.General
{
    public class MobileTheme
    {
        public int MobileThemeCode { get; set; }
    }
}

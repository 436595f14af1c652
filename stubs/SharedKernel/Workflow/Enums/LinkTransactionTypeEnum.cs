// Stands in for the maker's SharedKernel.Workflow.Enums.LinkTransactionTypeEnum: the LinkType that a
// web transaction carries in payroll. The payroll sync writes 161 (overtime), 162 (compensation) and
// 165 (mission) as literals; bonus and work-time-edit take the two codes between them.
namespace SharedKernel.Workflow.Enums
{
    public enum LinkTransactionTypeEnum : byte
    {
        Bonus = 163,
        WorkTimeEdit = 164
    }
}

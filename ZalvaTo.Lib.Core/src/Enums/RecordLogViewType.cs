/*
 * Row kinds in a record log list: header, entry or show-more.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum RecordLogViewType
    {
        RecordLogCellHeader,
        RecordLogCell,
        ShowMoreCell
    }
}

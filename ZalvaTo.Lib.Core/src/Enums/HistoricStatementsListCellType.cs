/*
 * Row kinds in the historic statements list: header or ordinary cell.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum HistoricStatementsListCellType
    {
        Header,
        Cell
    }
}

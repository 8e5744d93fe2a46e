/*
 * Distinguishes country cells from charge cells in a charges list.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum ChargesCellType
    {
        CountryCell,
        ChargesCell
    }
}

/*
 * Distinguishes article entries from category entries.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum GroupType
    {
        Article,
        Category
    }
}

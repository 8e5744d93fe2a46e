/*
 * Support article kind: primary or topic.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum SupportArticleType
    {
        Primary,
        Topic
    }
}

/*
 * Navigation destinations. Root is value 0 and Unknown sits mid-list, so Unknown is not the
 * default.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum NavItemType
    {
        Root,
        Activity,
        Billing,
        Statements,
        CurrentStatement,
        HistoricalStatementsList,
        HistoricalStatement,
        Orders,
        Support,
        Settings,
        Unknown,
        OtmpPaymentAmount,
        ManagePaymentMethods
    }
}

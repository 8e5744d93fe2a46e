/*
 * Banner alert categories with None as the zero value. Values follow declaration order, so
 * inserting a member before the end renumbers every later one wherever they are stored as numbers.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum BannerAlertCategoryType
    {
        None,
        /// <summary>
        /// The Deprecated members keep their positions, so the numbers of later members stay the
        /// same.
        /// </summary>
        PaymentMethodExpiringSoonDeprecated,
        PaymentMethodExpiredDeprecated,
        BillStatementManualPayment_PastDue,
        BillStatementManualPayment_HotLined,
        PaymentMethodExpiringSoon,
        PaymentMethodExpired,
        OverDueAndPaymentMethodExpired,
        PastDueAndPaymentMethodExpired,
        CaliforniaPastDue,
        CalifornialPastDueAndPaymentMethodExpired,
        OTMPFailed,
        PortTransferAlbetoVoice,
        PortTransferError,
        UnpaidBills,
        NotMakingPayment,
        Delinquent,
        PaypalPaymentFailed,
        PaperlessBillingEmailVerificationWarning,
        PastResumeOrDisconnect,
        PastAddPaymentMethod,
        NotMakingAutoPay,
        AutoPayWillFail,
        HomeOutage,
        Outage
    }
}

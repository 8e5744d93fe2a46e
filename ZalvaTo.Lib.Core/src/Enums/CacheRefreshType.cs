/*
 * Names the reason passed to ICacheRefreshHandler.TriggerCacheRefresh when cached data should be
 * reloaded. None is member 0, so an unassigned CacheRefreshType reads as None.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum CacheRefreshType
    {
        None,
        PlanChange,
        NicknameChange,
        PaymentMethodsUpdate,
        AddALine,
        DataNotificationsSettingsChange,
        AccountNotificationsSettingsChange,
        MakeAdditionalPaymentChange,
        ContactInfoChange,
        OTMPPaymentSuccessful,
        ContactInfoVerificationChange,
        SpecialOffersEnrollmentChange,
        OrderShippingStatus,
        ActivationDashboardChange,
        LineActivationStatusChange,
        ConsentCaptureStatus,
        AccountLineSummary,
        PullToRefresh
    }
}

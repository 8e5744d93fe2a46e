/*
 * Names the feature flags, with Unknown as value 0. Members have no EnumMember attribute, so
 * ToString and Enum.Parse use the names exactly as written. That includes mixed-case ones such as
 * darkMode and selraniaEnabledAndroid, whose spelling must stay as is.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum FeatureFlagType
    {
        Unknown,
        Orders,
        ViewPromotionalDetails,
        AccountLinePromotions,
        BillStatementPromotions,
        SELRANIAChat,
        SELRANIAChatiOS,
        ConnectionManager,
        CSAT,
        OTMP,
        HideNextPaymentCard,
        OTMPStatus,
        NewBTGPolicy,
        V2Settings,
        AmountDueSection,
        SMPP,
        PlanSwitchStatements,
        PlanSwitchStatementsChargeItems,
        SpecialOffers,
        StandAloneRatePlanChangeFix,
        OrderShippingStatus,
        OrderShippingStatusPatch,
        AndroidDarkMode,
        AppleWatches,
        OTMPPhase1Errors,
        NoMobileService,
        Activation,
        ActivationNDEL,
        CPUC,
        Prospect,
        selraniaEnabledAndroid,
        selraniaEnablediOS,
        DIRECTTODASH92,
        darkMode,
        ConnectionManagerShowhideToggle
    }
}

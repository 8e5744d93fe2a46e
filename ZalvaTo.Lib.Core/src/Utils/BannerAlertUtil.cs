/*
 * Maps banner alert state to an icon name and picks which banner category an account should show.
 * DetermineBannerAlertCategoryType reads the balance summary and the autopay card status, checks
 * two feature flags through the configuration manager, and walks a fixed priority order in which
 * the first matching rule wins. When the OTMP flag is off, it hands off to the private mapping
 * that looks only at card status.
 */
using System;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Resources;

namespace ZalvaTo.Lib.Core.Utils
{
    public static class BannerAlertUtil
    {
        /// <summary>
        /// A null options object gives a null image name; otherwise the icon depends only on the
        /// severity.
        /// </summary>
        public static string DetermineBannerAlertImageName(BannerAlertOptions bannerAlert)
        {
            if (bannerAlert == null)
                return null;
            return BannerSeverityImage(bannerAlert.Severity);
        }

        /// <summary>
        /// Only Error gets the alert icon, and every other severity value falls through to the
        /// circle icon.
        /// </summary>
        public static string BannerSeverityImage(BannerSeverityType bannerSeverityType) =>
            bannerSeverityType switch { BannerSeverityType.Error => "ki_caution_alert_f", _ => "ki_caution_circle_f", };

        /// <summary>
        /// The balance amounts are nullable, so lifted comparisons such as unpaidAmount &gt; 0 are
        /// false when the summary or an amount is null, and a missing summary leaves only the
        /// card-status rules. For example, unpaid 50, overdue 20, an expired card and isHGPEnabled
        /// false give OverDueAndPaymentMethodExpired.
        /// </summary>
        public static BannerAlertCategoryType DetermineBannerAlertCategoryType(PaymentMethodDTO autoPaymentMethod, AccountBalanceSummary accountBalanceSummary, 
                                                                               IDynamicConfigurationManager dynamicConfigurationManager, OTMPStatus otmpStatus, bool isHGPEnabled)
        {
            decimal? unpaidAmount = accountBalanceSummary?.Unpaid;
            decimal? pastDueAmount = accountBalanceSummary?.Pastdue;
            decimal? overdueAmount = accountBalanceSummary?.Overdue;
            CardStatus cardStatus = autoPaymentMethod.DetermineCardStatus();

            // Feature Flag for OTMP Status
            if (dynamicConfigurationManager.GetFeatureFlag(FeatureFlagType.OTMPStatus))
            {
                // A failed OTMP payment outranks every other rule, including the OTMP flag check
                // below, but only while the OTMPStatus flag is on; a null otmpStatus never equals
                // FAILED and falls through.
                if (otmpStatus?.PaymentStatus == PaymentStatus.FAILED)
                {
                    return BannerAlertCategoryType.OTMPFailed;
                }
            }

            // Feature Flag for OTMP
            if (!dynamicConfigurationManager.GetFeatureFlag(FeatureFlagType.OTMP))
            {
                // With the OTMP flag off, the balances are ignored and only the card status
                // decides.
                return DeprecatedBannnerTypeBasingOnCreditCardStatus(cardStatus);
            }

            // Overdue is checked before past due, and pairings with an expired card come before
            // balance-only rules; isHGPEnabled swaps in the California variants. If something is
            // unpaid but neither overdue nor past due is positive, control falls through to the
            // card checks.
            if (unpaidAmount > 0)
            {
                if (cardStatus == CardStatus.EXPIRED && overdueAmount > 0 && isHGPEnabled)
                    return BannerAlertCategoryType.CalifornialPastDueAndPaymentMethodExpired;

                if (cardStatus == CardStatus.EXPIRED && overdueAmount > 0)
                    return BannerAlertCategoryType.OverDueAndPaymentMethodExpired;

                if (cardStatus == CardStatus.EXPIRED && pastDueAmount > 0 && isHGPEnabled)
                    return BannerAlertCategoryType.CalifornialPastDueAndPaymentMethodExpired;

                if (cardStatus == CardStatus.EXPIRED && pastDueAmount > 0)
                    return BannerAlertCategoryType.PastDueAndPaymentMethodExpired;

                if (overdueAmount > 0 && isHGPEnabled)
                    return BannerAlertCategoryType.CaliforniaPastDue;

                if (overdueAmount > 0)
                    return BannerAlertCategoryType.BillStatementManualPayment_HotLined;

                if (pastDueAmount > 0 && isHGPEnabled)
                    return BannerAlertCategoryType.CaliforniaPastDue;

                if (pastDueAmount > 0)
                    return BannerAlertCategoryType.BillStatementManualPayment_PastDue;
            }

            // Reached when nothing is unpaid or no balance rule matched.
            if (cardStatus == CardStatus.EXPIRED)
            {
                return BannerAlertCategoryType.PaymentMethodExpired;
            }
            else if (cardStatus == CardStatus.EXPIRING_SOON)
            {
                return BannerAlertCategoryType.PaymentMethodExpiringSoon;
            }

            return BannerAlertCategoryType.None;
        }

        /// <summary>
        /// Any status other than EXPIRED or EXPIRING_SOON, ACTIVE included, maps to None.
        /// </summary>
        [Obsolete("Delete DeprecatedBannnerTypeBasingOnCreditCardStatus() entirely after OTMP flow is completed.")]
        private static BannerAlertCategoryType DeprecatedBannnerTypeBasingOnCreditCardStatus(CardStatus cardStatus) =>
            cardStatus switch {
                CardStatus.EXPIRED       => BannerAlertCategoryType.PaymentMethodExpiredDeprecated,
                CardStatus.EXPIRING_SOON => BannerAlertCategoryType.PaymentMethodExpiringSoonDeprecated,
                CardStatus.ACTIVE        => BannerAlertCategoryType.None,
                _                        => BannerAlertCategoryType.None,
            };
    }
}

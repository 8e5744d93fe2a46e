/*
 * Turns an account balance summary into what a one-time manual payment screen offers: the amount,
 * the styled text that explains it, the balance segment it targets and an analytics status value.
 * The method first picks the amount: unpaid if it is positive, otherwise current. It then chooses
 * one of three descriptions, checking overdue before past-due, so an account where both are
 * positive is treated as overdue. Each description is an ordered list of text pieces, with the
 * amount in a bold piece between regular ones. Any exception is logged and the method still
 * returns, keeping its initial values for whatever was not yet assigned.
 */
using System;
using System.Collections.Generic;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;

namespace ZalvaTo.Lib.Core.Utils
{
    public static class AccountBalanceSummaryUtil
    {
        /// <summary>
        /// Class name passed to Logger.Error as the tag for this class's errors.
        /// </summary>
        static readonly string TAG = typeof(AccountBalanceSummaryUtil).Name;

        /// <summary>
        /// accountBalanceSummary may be null: every field then reads as null, the amount becomes 0
        /// and the good-standing branch is taken. isHGPEnabled only changes the wording of the
        /// overdue and past-due descriptions, which then share the same three-piece CAPastDue text;
        /// the segment and analytics value still follow the branch.
        /// </summary>
        public static AccountBalanceSummaryOptions GetPaymentAmountAndDescription(AccountBalanceSummary accountBalanceSummary, bool isHGPEnabled)
        {
            // Defaults returned as they are if an exception fires before they are replaced: an
            // empty description, amount 0, the TOTALBALANCE segment and an empty analytics value.
            var paymentAmountDescription = new List<DynamicFontString>();
            var paymentAmount = default(decimal);
            var balanceSegment = BalanceSegment.TOTALBALANCE;
            var paymentStatusAnalyticsValue = string.Empty;

            try
            {
                // Null-conditional reads keep a null summary from throwing, and a comparison such
                // as unpaid > 0 on a null decimal? evaluates to false.
                decimal? pastdue = accountBalanceSummary?.Pastdue;
                decimal? overdue = accountBalanceSummary?.Overdue;
                decimal? unpaid = accountBalanceSummary?.Unpaid;
                decimal? current = accountBalanceSummary?.Current;

                // Unpaid wins when positive; otherwise current is used, with null treated as 0.
                // Example: unpaid 0 and current 45.50 give 45.50, while unpaid 120 gives 120
                // whatever current is.
                paymentAmount = unpaid > 0 ? (decimal)unpaid : current.GetValueOrDefault();

                // Overdue is tested before past-due, so when both are positive the overdue text
                // and overdue analytics value are used.
                if (overdue > 0)
                {
                    if (isHGPEnabled)
                    {
                        // Three pieces: a regular lead-in ending in a space, then the bold amount
                        // placed into the Part2 format string by string.Format (the interpolation
                        // only copies the resource text), then a regular closing piece.
                        paymentAmountDescription = new List<DynamicFontString>
                        {
                            new DynamicFontString($"{LocalizedStrings.OneTimeManualPayment_CAPastDue_Description_Part1} ",
                                FontType.Regular,
                                FontSizeType.Small,
                                TextColorType.Default),
                            new DynamicFontString(string.Format($"{LocalizedStrings.OneTimeManualPayment_CAPastDue_Description_Part2} ", $"{paymentAmount.ToAmountWithoutSymbolString()}"),
                                FontType.Bold,
                                FontSizeType.Regular,
                                TextColorType.Default),
                            new DynamicFontString(LocalizedStrings.OneTimeManualPayment_CAPastDue_Description_Part3,
                                FontType.Regular,
                                FontSizeType.Small,
                                TextColorType.Default)
                        };
                    }
                    else
                    {
                        // Two pieces only; the bold amount ends the description.
                        paymentAmountDescription = new List<DynamicFontString>
                        {
                            new DynamicFontString($"{LocalizedStrings.OneTimeManualPayment_HotLined_More_Than_One_Cycle_Part1} ",
                                FontType.Regular,
                                FontSizeType.Small,
                                TextColorType.Default),
                            new DynamicFontString(string.Format($"{LocalizedStrings.OneTimeManualPayment_HotLined_More_Than_One_Cycle_Part2}", $"{paymentAmount.ToAmountWithoutSymbolString()}"),
                                FontType.Bold,
                                FontSizeType.Regular,
                                TextColorType.Default)
                        };
                    }
                    
                    // Overdue and past-due both target the unpaid segment; only the analytics
                    // status tells them apart.
                    balanceSegment = BalanceSegment.UNPAID;
                    paymentStatusAnalyticsValue = AnalyticsConstantsFile.AnalyticsValues.OTMP.HotLinedOverDueStatus;
                }
                else if (pastdue > 0)
                {
                    if (isHGPEnabled)
                    {
                        paymentAmountDescription = new List<DynamicFontString>
                        {
                            new DynamicFontString($"{LocalizedStrings.OneTimeManualPayment_CAPastDue_Description_Part1} ",
                                FontType.Regular,
                                FontSizeType.Small,
                                TextColorType.Default),
                            new DynamicFontString(string.Format($"{LocalizedStrings.OneTimeManualPayment_CAPastDue_Description_Part2} ", $"{paymentAmount.ToAmountWithoutSymbolString()}"),
                                FontType.Bold,
                                FontSizeType.Regular,
                                TextColorType.Default),
                            new DynamicFontString(LocalizedStrings.OneTimeManualPayment_CAPastDue_Description_Part3,
                                FontType.Regular,
                                FontSizeType.Small,
                                TextColorType.Default)
                        };
                    }
                    else
                    {
                        paymentAmountDescription = new List<DynamicFontString>
                        {
                            new DynamicFontString($"{LocalizedStrings.OneTimeManualPayment_PastDue_Description_Part1} ",
                                FontType.Regular,
                                FontSizeType.Small,
                                TextColorType.Default),
                            new DynamicFontString(string.Format(LocalizedStrings.OneTimeManualPayment_PastDue_Description_Part2, $"{paymentAmount.ToAmountWithoutSymbolString()}"),
                                FontType.Bold,
                                FontSizeType.Regular,
                                TextColorType.Default)
                        };
                    }
                    
                    balanceSegment = BalanceSegment.UNPAID;
                    // This analytics value separates past-due from overdue even when isHGPEnabled
                    // gives both the same text.
                    paymentStatusAnalyticsValue = AnalyticsConstantsFile.AnalyticsValues.OTMP.PastDueStatus;
                }
                else
                {
                    // Good standing covers every case where neither overdue nor past-due is
                    // positive, including a null summary. A space is appended after the formatted
                    // bold amount rather than placed in the format string, and the closing piece
                    // uses the regular size instead of the small size of the lead-in.
                    paymentAmountDescription = new List<DynamicFontString>
                    {
                        new DynamicFontString($"{LocalizedStrings.OneTimeManualPayment_GoodStanding_Description_Part1} ",
                            FontType.Regular,
                            FontSizeType.Small,
                            TextColorType.Default),
                        new DynamicFontString(string.Format(LocalizedStrings.OneTimeManualPayment_GoodStanding_Description_Part2, $"{paymentAmount.ToAmountWithoutSymbolString()}") + " ",
                            FontType.Bold,
                            FontSizeType.Regular,
                            TextColorType.Default),
                        new DynamicFontString(LocalizedStrings.OneTimeManualPayment_GoodStanding_Description_Part3, FontType.Regular, FontSizeType.Regular, TextColorType.Default)
                    };

                    balanceSegment = BalanceSegment.CURRENT;
                    paymentStatusAnalyticsValue = AnalyticsConstantsFile.AnalyticsValues.OTMP.GoodStandingStatus;
                }
            }
            catch (Exception e)
            {
                // Only the exception message is logged. If the failure happens while a description
                // is being built, the result carries the real amount with an empty description and
                // the TOTALBALANCE segment.
                Logger.Error(TAG, "Error in GetPaymentAmountAndDescription: ", e.Message);
            }

            return new AccountBalanceSummaryOptions
            {
                PaymentAmountDescription = paymentAmountDescription,
                PaymentAmount = paymentAmount,
                BalanceSegment = balanceSegment,
                PaymentStatusAnalyticsValue = paymentStatusAnalyticsValue
            };
        }
    }
}

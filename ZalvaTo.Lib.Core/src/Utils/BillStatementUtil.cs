/*
 * Derives display strings, icon names, accessibility labels, analytics payloads and charge totals
 * from a BillStatement and, where autopay is involved, from the autopay PaymentMethodDTO. Whether
 * the statement is paid decides where payment details come from: an unpaid or null statement uses
 * the current autopay method, and a paid one uses the card or bank account recorded on the
 * statement. The analytics builders combine the vendor and payment-method helpers into
 * dictionaries keyed by analytics variable names. The remaining helpers filter account lines and
 * charges by plan or charge type and sum their amounts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using AnalyticsConstants = ZalvaTo.Lib.Core.Resources.AnalyticsConstants;
using AnalyticsConstantsFile = ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile;
using DTOs = ZalvaTo.Lib.Core.DTOs;

namespace ZalvaTo.Lib.Core.Utils
{
    public static class BillStatementUtil
    {
        /// <summary>
        /// True only when some aggregation has type CREDITS and a Count above zero; null entries
        /// are skipped by the null-conditional access, and a CREDITS aggregation with a zero or
        /// null Count does not count.
        /// </summary>
        public static bool BillStatementContainsCreditAggregations(BillStatement billStatement)
        {
            if (billStatement?.Aggregations == null)
            {
                return false;
            }

            foreach (var aggregation in billStatement.Aggregations)
            {
                if (aggregation?.AggregationType == AggregationType.CREDITS && aggregation?.Count > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A null statement gives false, so the helpers below treat a missing statement as unpaid.
        /// </summary>
        public static bool IsPaid(BillStatement billStatement)
        {
            return billStatement?.StatementStatus == StatementStatusType.Paid;
        }

        /// <summary>
        /// The statement is dereferenced directly, so it must be non-null. Overdue maps to the
        /// PastDue value, Opened maps to Scheduled, and any other status gives an empty string.
        /// </summary>
        public static string DetermineAnalyticsHistoricBillingStatementDetails(BillStatement billStatement) => billStatement.StatementStatus switch {
            StatementStatusType.Overdue => AnalyticsConstantsFile.AnalyticsValues.HistoricalStatementsList.PastDue,
            StatementStatusType.Paid    => AnalyticsConstantsFile.AnalyticsValues.HistoricalStatementsList.Paid,
            StatementStatusType.Opened  => AnalyticsConstantsFile.AnalyticsValues.HistoricalStatementsList.Scheduled,
            _                           => string.Empty,
        };

        /// <summary>
        /// The checks run in order. It returns null when there is nothing to show at all. An
        /// Unknown autopay card type returns the localized unknown label before the statement is
        /// looked at. An unpaid or missing statement returns the autopay last four digits, which
        /// are null when there is no autopay method. A paid statement returns its card number, or
        /// its bank account number when no card is recorded.
        /// </summary>
        public static string DeterminePaymentAccountNumber(BillStatement billStatement, DTOs.PaymentMethodDTO autoPaymentMethod)
        {
            if (billStatement?.AutoPayCreditCard == null && billStatement?.AutoPayBankAccount == null && autoPaymentMethod == null)
                return null;

            if (autoPaymentMethod?.CardType is CreditCardType.Unknown)
                return LocalizedStrings.BillStatement_CardType_Unknown;

            if (billStatement == null && autoPaymentMethod != null)
                return autoPaymentMethod?.Last4CN;

            if (!IsPaid(billStatement))
                return autoPaymentMethod?.Last4CN;

            return billStatement?.AutoPayCreditCard?.Number ?? billStatement?.AutoPayBankAccount?.AccountNumber;
        }

        /// <summary>
        /// An unpaid or missing statement takes the image from the autopay card type, or null when
        /// the autopay method has no last four digits. A paid statement uses its own card type, or
        /// "payment_bank" when only a bank account is recorded.
        /// </summary>
        public static string DeterminePaymentImageName(BillStatement billStatement, DTOs.PaymentMethodDTO autoPaymentMethod)
        {
            if (billStatement?.AutoPayCreditCard == null && billStatement?.AutoPayBankAccount == null && autoPaymentMethod == null)
                return null;

            if ((billStatement == null && autoPaymentMethod != null) || !IsPaid(billStatement))
            {
                if (autoPaymentMethod?.Last4CN == null)
                    return null;

                return CreditCardUtil.CreditCardTypeToImageNameLookup[autoPaymentMethod.CardType];
            }

            if (billStatement?.AutoPayCreditCard == null)
                return "payment_bank";

            return CreditCardUtil.CreditCardTypeToImageNameLookup[billStatement.AutoPayCreditCard.CardType];
        }

        /// <summary>
        /// The statement must be non-null. No card, a bank-account autopay included, gives None,
        /// and card types not listed give Other.
        /// </summary>
        public static string DetermineAnalyticsPaymentVendor(BillStatement billStatement) => billStatement.AutoPayCreditCard?.CardType switch {
            null                           => AnalyticsConstants.Values.Billing.Vendor.None,
            CreditCardType.Visa            => AnalyticsConstants.Values.Billing.Vendor.Visa,
            CreditCardType.MasterCard      => AnalyticsConstants.Values.Billing.Vendor.MasterCard,
            CreditCardType.Discover        => AnalyticsConstants.Values.Billing.Vendor.Discover,
            CreditCardType.AmericanExpress => AnalyticsConstants.Values.Billing.Vendor.Amex,
            _                              => AnalyticsConstants.Values.Billing.Vendor.Other,
        };

        /// <summary>
        /// Uses the same vendor mapping, keyed on the autopay method; a null method gives None.
        /// </summary>
        public static string DetermineAutoPayAnalyticsPaymentVendor(DTOs.PaymentMethodDTO autoPaymentMethod) => autoPaymentMethod?.CardType switch {
            null                           => AnalyticsConstants.Values.Billing.Vendor.None,
            CreditCardType.Visa            => AnalyticsConstants.Values.Billing.Vendor.Visa,
            CreditCardType.MasterCard      => AnalyticsConstants.Values.Billing.Vendor.MasterCard,
            CreditCardType.Discover        => AnalyticsConstants.Values.Billing.Vendor.Discover,
            CreditCardType.AmericanExpress => AnalyticsConstants.Values.Billing.Vendor.Amex,
            _                              => AnalyticsConstants.Values.Billing.Vendor.Other,
        };

        /// <summary>
        /// Unlike the image name, the unpaid branch is taken only when an autopay method exists. An
        /// unpaid statement with no autopay method falls through to the statement's own card, or to
        /// the checking-account label when no card is recorded.
        /// </summary>
        public static string DeterminePaymentImageAccessibilityLabel(BillStatement billStatement, DTOs.PaymentMethodDTO autoPaymentMethod)
        {
            if (billStatement?.AutoPayCreditCard == null && billStatement?.AutoPayBankAccount == null && autoPaymentMethod == null)
                return null;

            if (!IsPaid(billStatement) && autoPaymentMethod != null)
            {
                return CreditCardUtil.CreditCardTypeToImageAccessibilityLabelLookup[autoPaymentMethod.CardType];
            }

            if (billStatement?.AutoPayCreditCard == null)
                return LocalizedStrings.Accessibility_CheckingAccount;

            return CreditCardUtil.CreditCardTypeToImageAccessibilityLabelLookup[billStatement.AutoPayCreditCard.CardType];
        }

        /// <summary>
        /// A null card type, including a null method, gives the checking-account label.
        /// </summary>
        public static string DetermineAutoPayImageAccessibilityLabel(DTOs.PaymentMethodDTO autoPaymentMethod) =>
            autoPaymentMethod?.CardType switch {
                null => LocalizedStrings.Accessibility_CheckingAccount,
                _ => CreditCardUtil.CreditCardTypeToImageAccessibilityLabelLookup[autoPaymentMethod.CardType],
            };

        /// <summary>
        /// The value is the same for every statement, so every payload reports autopay by credit
        /// card.
        /// </summary>
        public static string DetermineAutoPayAnalyticsPaymentMethod() => AnalyticsConstants.Values.Billing.PaymentMethod.AutoPayCreditCard;

        /// <summary>
        /// Both cycle dates are converted to Eastern time and formatted as full dates, then filled
        /// into the localized range format as start and then end.
        /// </summary>
        public static string DetermineBillCycleProgressAccessibilityLabel(BillStatement billStatement)
        {
            if (billStatement == null)
            {
                return null;
            }

            var startDateFormattedString = billStatement.BillCycleStartDate.ToEasternDateTime().ToFullDateString();
            var endDateFormattedString = billStatement.BillCycleEndDate.ToEasternDateTime().ToFullDateString();
            return string.Format(LocalizedStrings.Accessibility_BillCycleRangeFormat, startDateFormattedString, endDateFormattedString);
        }

        /// <summary>
        /// Holds only the two cycle dates, as raw values rather than formatted strings.
        /// </summary>
        public static Dictionary<string, object> CurrentStatemenCreateBillStatementAnalyticsData(BillStatement billStatement)
        {
            if (billStatement == null)
                return null;

            return new Dictionary<string, object>
            {
                [AnalyticsConstants.Variables.Billing.StartDate] = billStatement.BillCycleStartDate,
                [AnalyticsConstants.Variables.Billing.EndDate] = billStatement.BillCycleEndDate,

            };
        }

        /// <summary>
        /// Progress is the number of days elapsed from the cycle start to the given date, as
        /// computed by DateUtil. DueDate is the statement's DebitDate, and Balance is converted to
        /// double for RecentCharges.
        /// </summary>
        public static Dictionary<string, object> CreateBillStatementAnalyticsData(BillStatement billStatement, DateTime date)
        {
            if (billStatement == null)
                return null;

            return new Dictionary<string, object>
            {
                [AnalyticsConstants.Variables.Billing.StartDate]      = billStatement.BillCycleStartDate,
                [AnalyticsConstants.Variables.Billing.EndDate]        = billStatement.BillCycleEndDate,
                [AnalyticsConstants.Variables.Billing.Progress]       = DateUtil.CalculateElapsedDays(billStatement.BillCycleStartDate, date),
                [AnalyticsConstants.Variables.Billing.DueDate]        = billStatement.DebitDate,
                [AnalyticsConstants.Variables.Billing.RecentCharges]  = Convert.ToDouble(billStatement.Balance),
                [AnalyticsConstants.Variables.Billing.PaymentMethod]  = DetermineAutoPayAnalyticsPaymentMethod(),
                [AnalyticsConstants.Variables.Billing.Vendor]         = DetermineAnalyticsPaymentVendor(billStatement)
            };
        }

        /// <summary>
        /// PageViewAdditionalInfo carries the historic status value, which is empty for statuses
        /// without a mapping.
        /// </summary>
        public static Dictionary<string, object> CreateStatementDetailsAnalyticsData(BillStatement billStatement)
        {
            if (billStatement == null)
                return null;

            return new Dictionary<string, object>
            {
                [AnalyticsConstants.Variables.Billing.StartDate]                   = billStatement.BillCycleStartDate,
                [AnalyticsConstants.Variables.Billing.EndDate]                     = billStatement.BillCycleEndDate,
                [AnalyticsConstants.Variables.Billing.PaymentMethod]               = DetermineAutoPayAnalyticsPaymentMethod(),
                [AnalyticsConstants.Variables.Billing.Vendor]                      = DetermineAnalyticsPaymentVendor(billStatement),
                [AnalyticsConstantsFile.AnalyticsVariables.Common.PageViewAdditionalInfo] = DetermineAnalyticsHistoricBillingStatementDetails(billStatement)
            };
        }

        /// <summary>
        /// Returns null only when the autopay method is missing; the statement is dereferenced for
        /// DebitDate, so it must be non-null.
        /// </summary>
        public static Dictionary<string, object> CreateAutoPayAnalyticsData(BillStatement billStatement, DTOs.PaymentMethodDTO autoPaymentMethod)
        {
            if (autoPaymentMethod == null)
                return null;

            return new Dictionary<string, object>
            {
                [AnalyticsConstants.Variables.Billing.DueDate] = billStatement.DebitDate,
                [AnalyticsConstants.Variables.Billing.PaymentMethod] = DetermineAutoPayAnalyticsPaymentMethod(),
                [AnalyticsConstants.Variables.Billing.Vendor] = DetermineAutoPayAnalyticsPaymentVendor(autoPaymentMethod),
            };
        }

        /// <summary>
        /// Returns null rather than an empty sequence when the statement or its lines are null.
        /// </summary>
        public static IEnumerable<AccountLine> GetLinesByType(BillStatement billStatement, PlanType planType)
            => billStatement?.AccountLines?.Where(line => line.PlanType == planType);

        /// <summary>
        /// Results follow the order of planTypes, and a plan type listed twice adds its lines
        /// twice.
        /// </summary>
        public static IEnumerable<AccountLine> GetLinesByType(BillStatement billStatement, List<PlanType> planTypes)
        {
            List<AccountLine> lines = new();
            foreach (var plan in planTypes)
            {
                lines.AddRange(billStatement?.AccountLines?.Where(line => line.PlanType == plan));
            }
            return lines;
        }

        /// <summary>
        /// Returns the first charge of the given type, or null when none matches or the list is
        /// absent.
        /// </summary>
        public static MonthlyCharge GetServiceUsageChargeByType(BillStatement billStatement, ChargeType chargeType)
            => billStatement?.ServiceUsageCharges?.FirstOrDefault(charge => charge.ChargeType == chargeType);

        /// <summary>
        /// Only charges with the CALLAVIODISC ID are counted. Throws if the statement, its lines or
        /// any line's charges are null.
        /// </summary>
        public static decimal CalculateTotalBundleDiscountByTypeFor002NComboPlan(BillStatement billStatement, ChargeType chargeType)
            => billStatement.AccountLines.Sum(line => line.MonthlyCharges.Where(mCharge => mCharge.ChargeType == chargeType && mCharge.ChargeId == ChargeId.CALLAVIODISC)
                                                                         .Sum(mCharge => mCharge.ChargeAmount));

        /// <summary>
        /// Sums TotalChargeAmount over BTG charges whose TotalChargeText is exactly "Data Overage
        /// Usage"; the null-conditional filters drop null entries before the sum. The statement and
        /// its charge list must be non-null.
        /// </summary>
        public static decimal CalculateTotalAdditionalDataForBTGFor002Plan(BillStatement billStatement)
            => billStatement.ServiceUsageCharges.Where(overages => overages?.ChargeType == ChargeType.BTG)
                .Where(overages => overages?.TotalChargeText == "Data Overage Usage").Sum(overages => overages.TotalChargeAmount);

        /// <summary>
        /// Uses the same filter as the method above but sums ChargeAmount and formats the total as
        /// a dollar string.
        /// </summary>
        public static string CalculateTotalAdditionalDataCostForBTGFor002Plan(BillStatement billStatement)
            => billStatement.ServiceUsageCharges.Where(overages => overages?.ChargeType == ChargeType.BTG)
                .Where(overages => overages?.TotalChargeText == "Data Overage Usage").Sum(overages => overages.ChargeAmount)
                .ToAmountWithDollarSignString();

        /// <summary>
        /// True only when Credits is non-null and holds at least one entry.
        /// </summary>
        public static bool BillStatementContainsCredits(BillStatement billStatement)
        {
            if (billStatement?.Credits == null)
            {
                return false;
            }

            return billStatement?.Credits?.Count > 0;
        }

        /// <summary>
        /// Returns the first CREDITS aggregation whatever its Count, unlike
        /// BillStatementContainsCreditAggregations; a null statement or aggregation list gives
        /// null.
        /// </summary>
        public static Aggregation GetBillStatementCreditAggregation(BillStatement billStatement)
        {
            foreach (var aggregation in billStatement?.Aggregations ?? Enumerable.Empty<Aggregation>())
            {
                if (aggregation?.AggregationType == AggregationType.CREDITS)
                {
                    return aggregation;
                }
            }

            return null;
        }
    }
}

/*
 * Helper and extension methods that read MonthlyCharge entries from account lines: they filter
 * charges by ChargeType, detect two kinds of promotion by ChargeId, and turn a line's promotion
 * charge into a priced BillingLineItemViewModel row. The Create methods get the charge from
 * MonthlyChargeUtil and copy its description and amount into the row.
 */
using System.Linq;
using System.Collections.Generic;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.ViewModels.Views;
using System;
using ZalvaTo.Lib.Core.Constants;

namespace ZalvaTo.Lib.Core.Utils
{
    public static class AccountLineUtil
    {
        /// <summary>
        /// Flattens every line's charges and keeps those matching chargeType. Returns null rather
        /// than an empty sequence when accountLines is null, and filtering is deferred until the
        /// result is enumerated.
        /// </summary>
        public static IEnumerable<MonthlyCharge> GetMonthlyChargesByType(this IList<AccountLine> accountLines, ChargeType chargeType)
        {
            return accountLines?.SelectMany(line => line.MonthlyCharges)
                .Where(charge => charge.ChargeType == chargeType);
        }

        /// <summary>
        /// Returns the first charge of chargeType whose ChargeId, as a string, equals the name of
        /// one of the available plan types; both sides go through ToString, so the enum names must
        /// match exactly. Null MonthlyCharges yields null. The plan-type name list is rebuilt for
        /// each charge checked.
        /// </summary>
        public static MonthlyCharge GetMonthlyChargeByType(this AccountLine accountLine, ChargeType chargeType)
        {
            var charges = accountLine.MonthlyCharges;

            if (charges is null) return null;

            return charges
                .FirstOrDefault(charge => charge.ChargeType == chargeType
                    &&
                    PlanTypeConstants.GetAvailablePlanTypes()
                    .ConvertAll(planType => planType.ToString())
                    .Contains(charge.ChargeId.ToString()));
        }

        /// <summary>
        /// True at the first charge carrying either DEVFINSERVDISC or TABFINSERVDISC.
        /// </summary>
        public static bool LineHasServicePromotion(this AccountLine line)
        {
            foreach (MonthlyCharge charge in line.MonthlyCharges)
            {
                if (charge.ChargeId == ChargeId.DEVFINSERVDISC || charge.ChargeId == ChargeId.TABFINSERVDISC)
                {
                    return true;
                }
            }
            return false;
        }

        public static BillingLineItemViewModel CreateServicePromotionLineItemViewModel(this AccountLine line)
        {
            MonthlyCharge serviceDemotion = MonthlyChargeUtil.GetServicePromotionMonthlyCharge(line);
            string description = serviceDemotion.ChargeDescription;
            string chargeDetails = serviceDemotion.ChargeDetails;
            // The charge details go into the row's fourth argument; the smart-watch row passes
            // null there instead.
            BillingLineItemViewModel vm = new BillingLineItemViewModel(BillingLineItemType.PRICE, description, serviceDemotion.ChargeAmount, chargeDetails);
            return vm;
        }

        /// <summary>
        /// Same scan as LineHasServicePromotion but for the single ChargeId MRCCRSW. It is not an
        /// extension method, so it is called through the class name.
        /// </summary>
        public static bool LineHasSmartWatchAccessPromotion(AccountLine line)
        {
            foreach (MonthlyCharge charge in line.MonthlyCharges)
            {
                if (charge.ChargeId == ChargeId.MRCCRSW)
                {
                    return true;
                }
            }
            return false;
        }

        public static BillingLineItemViewModel CreateSmartWatchAccessPromotionLineItemViewModel(AccountLine line)
        {
            MonthlyCharge smartWaychPromotion = MonthlyChargeUtil.GetSmartWatchAccessPromotionMonthlyCharge(line);
            string description = smartWaychPromotion.ChargeDescription;
            BillingLineItemViewModel vm = new BillingLineItemViewModel(BillingLineItemType.PRICE, description, smartWaychPromotion.ChargeAmount, null);
            return vm;
        }
    }
}

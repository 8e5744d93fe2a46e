/*
 * Classifies a MonthlyCharge by its ChargeType, formats its amount, and picks promotion charges
 * out of an AccountLine by ChargeId. The classification methods return false for a null charge, so
 * callers need no null check first; MonthlyChargeIsValid combines two of them as an extension
 * method.
 */
using System.Collections.Generic;
using System.Linq;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;

namespace ZalvaTo.Lib.Core.Utils
{
    public static class MonthlyChargeUtil
    {
        public static bool HasChargeDetails(MonthlyCharge monthlyCharge)
        {
            if (monthlyCharge == null)
            {
                return false;
            }

            bool isByTheGig = monthlyCharge.ChargeType == ChargeType.BTG;
            // A device charge has details only when its total is nonzero, while a BTG charge has
            // details whatever its amount.
            bool isDevice = monthlyCharge.ChargeType == ChargeType.DEVICE && monthlyCharge.TotalChargeAmount != decimal.Zero;
            return isByTheGig || isDevice;
        }

        public static bool IsPlanCharge(MonthlyCharge monthlyCharge)
        {
            if (monthlyCharge == null)
            {
                return false;
            }

            // Only these four types count as plan charges; any other value, Invalid included,
            // gives false.
            var planChargeTypes = new List<ChargeType?>()
            {
                ChargeType.BTG,
                ChargeType.UTD,
                ChargeType.UTD_PLUS,
                ChargeType.SWAP
            };

            return planChargeTypes.Contains(monthlyCharge.ChargeType);
        }

        public static bool ChargeTypeIsValid(MonthlyCharge monthlyCharge)
        {
            if (monthlyCharge == null)
            {
                return false;
            }

            return monthlyCharge.ChargeType != ChargeType.Invalid;
        }

        public static bool MonthlyChargeIsValid(this MonthlyCharge monthlyCharge)
        {
            // True only for a non-null charge whose type is neither a plan type nor Invalid; for
            // example DEVICE passes, while BTG and Invalid do not.
            return !IsPlanCharge(monthlyCharge) && ChargeTypeIsValid(monthlyCharge);
        }

        public static string GetDetailsAmountText(MonthlyCharge monthlyCharge)
        {
            if (monthlyCharge == null)
            {
                return string.Empty;
            }

            if (monthlyCharge.ChargeType == ChargeType.BTG)
            {
                // For BTG the amount is shown through the gigabytes-used format instead of as
                // money.
                return string.Format(LocalizedStrings.BillStatement_GigabytesUsedFormat, monthlyCharge.TotalChargeAmount);
            }

            return monthlyCharge.TotalChargeAmount.ToAmountWithDollarSignString(false);
        }

        public static MonthlyCharge GetServicePromotionMonthlyCharge(AccountLine line)
        {
            // line and its MonthlyCharges must be non-null; the first charge with either ChargeId
            // is returned, or null when none matches.
            return line.MonthlyCharges.FirstOrDefault(charge => charge.ChargeId == ChargeId.DEVFINSERVDISC || charge.ChargeId == ChargeId.TABFINSERVDISC);
        }

        public static MonthlyCharge GetSmartWatchAccessPromotionMonthlyCharge(AccountLine line)
        {
            return line.MonthlyCharges.FirstOrDefault(charge => charge.ChargeId == ChargeId.MRCCRSW);
        }
    }
}

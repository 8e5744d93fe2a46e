/*
 * Builds the call-count and message-count phrases for a bill statement, and answers which activity
 * types a RecordLogLineInformation line has. The three Has...ActivityType checks are extension
 * methods. HasMultipleActivityTypes combines them and requires at least two of voice, texts and
 * data.
 */
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;

namespace ZalvaTo.Lib.Core.Utils
{
    public static class UsageTotalsUtil
    {
        public static string GetCallsTotalText(UsageTotals usageTotals)
        {
            if(usageTotals == null)
            {
                return string.Empty;
            }

            var callTotal = usageTotals.CallsTotal;

            // A null UsageTotals gives an empty string, but a zero or negative count gives null,
            // so callers can receive either value when there is no text to show.
            if (callTotal <= 0)
            {
                return null;
            }

            // Exactly 1 selects the singular call format; 2 or more use the plural format.
            return callTotal == 1 ?
                string.Format(LocalizedStrings.BillStatement_CallFormat, callTotal) :
                string.Format(LocalizedStrings.BillStatement_CallsFormat, callTotal);
        }

        public static string GetMessagesTotalText(UsageTotals usageTotals)
        {
            if (usageTotals == null)
            {
                return string.Empty;
            }

            var totalMessages = usageTotals.MessagesTotal;

            if (totalMessages <= 0)
            {
                return null;
            }

            return totalMessages == 1 ?
                string.Format(LocalizedStrings.BillStatement_TextFormat, totalMessages) :
                string.Format(LocalizedStrings.BillStatement_TextsFormat, totalMessages);
        }

        public static bool HasVoiceActivityType(this RecordLogLineInformation lineInformation)
        {
            if(lineInformation == null)
            {
                return false;
            }

            return lineInformation?.UsageTotals?.CallsTotal > 0;
        }

        public static bool HasTextsActivityType(this RecordLogLineInformation lineInformation)
        {
            if (lineInformation == null)
            {
                return false;
            }

            return lineInformation?.UsageTotals?.MessagesTotal > 0;
        }

        public static bool HasDataActivityType(this RecordLogLineInformation lineInformation)
        {
            if (lineInformation == null)
            {
                return false;
            }

            // Data activity is read only from the international roaming DataTotal; a missing
            // ServiceUsageTotals or roaming entry makes the comparison null > 0, which is false.
            return lineInformation.ServiceUsageTotals?.InternationalRoaming?.DataTotal > 0;
        }

        public static bool HasMultipleActivityTypes(RecordLogLineInformation lineInformation)
        {
            if(lineInformation == null)
            {
                return false;
            }

            // When voice is present, one more type is enough; without voice, both texts and data
            // are required, so a line with texts only gives false.
            if (HasVoiceActivityType(lineInformation))
            {
                return HasTextsActivityType(lineInformation) || HasDataActivityType(lineInformation);
            }

            return HasTextsActivityType(lineInformation) && HasDataActivityType(lineInformation);
        }
    }
}

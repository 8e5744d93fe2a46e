/*
 * Maps a list of notification method codes and a notification type to a localized label naming how
 * the user will be contacted. A null list, or one with neither EMAIL nor TEXT, falls back to the
 * combined text-and-email label.
 */
using System.Collections.Generic;
using ZalvaTo.Lib.Core.Constants;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Resources;

namespace ZalvaTo.Lib.Core.Utils
{
    public static class ContactMethodUtil
    {
        private const string EMAIL = "EMAIL";
        private const string TEXT = "TEXT";
        public static string GetContactMethodDisplayName(List<string> notificationMethods, NotificationType notificationType)
        {
            if (notificationMethods == null)
            {
                return LocalizedStrings.TextMessageAndEmail;
            }

            if(notificationMethods.Contains(EMAIL) && notificationMethods.Contains(TEXT))
            {
                return LocalizedStrings.TextMessageAndEmail;
            }
            else if(notificationMethods.Contains(EMAIL))
            {
                return LocalizedStrings.Email_SentenceCase;
            }
            else if(notificationType == NotificationType.Account && notificationMethods.Contains(TEXT))
            {
                // Account notifications with TEXT but not EMAIL still get the combined label, so
                // an Account type never yields the text-only label.
                return LocalizedStrings.TextMessageAndEmail;
            }
            else if (notificationMethods.Contains(TEXT))
            {
                return LocalizedStrings.TextMessage; 
            }

            return LocalizedStrings.TextMessageAndEmail;
        }
    }
}

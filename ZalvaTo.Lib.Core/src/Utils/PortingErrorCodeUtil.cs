/*
 * Classifies a failed number-port activation by looking for two-character porting error codes in
 * the error code string carried by either a DeviceV2 or a LineActivationStatusDTO. Every check has
 * the same shape: the activation status must equal ActivationStatusType.Error, the code string
 * must pass IsNotNullOrWhiteSpace, and it must contain one specific code. Each check exists twice,
 * once per input type, with identical logic, so the two overloads of a check must be kept in step
 * when a code or condition changes. The checks are independent, so one string can satisfy several
 * of them at once.
 */
using System;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.Utils
{
    public static class PortingErrorCodeUtil
    {
        /// <summary>
        /// Codes are matched with Contains, not equality. A string such as "8A,8C" therefore
        /// satisfies both the account-number check and the password-PIN check, and a code embedded
        /// in a longer token also matches.
        /// </summary>
        private const string _6gErrorCode = "6G";
        private const string _6pErrorCode = "6P";
        private const string _8aErrorCode = "8A";
        private const string _8bErrorCode = "8B";
        private const string _8cErrorCode = "8C";
        private const string _8dErrorCode = "8D";
        private const string _8eErrorCode = "8E";
        private const string _8fErrorCode = "8F";
        private const string _8gErrorCode = "8G";

        /// <summary>
        /// The status test comes first, so a device whose status is anything other than Error
        /// returns false even when a code is stored. The whitespace test then short-circuits before
        /// Contains is reached. Example: status Error with code "6G" gives true here; status Error
        /// with "6P" gives false here but true in DeviceHas6PPortingError.
        /// </summary>
        public static bool DeviceHasPortComplexityPortingError(DeviceV2 device)
        {
            return device.ActivationStatus == ActivationStatusType.Error
                   && device.PortingErrorCode.IsNotNullOrWhiteSpace()
                   && device.PortingErrorCode.Contains(_6gErrorCode);
        }

        /// <summary>
        /// Same rule as the DeviceV2 overload, but the status is read from ActivationStatusType on
        /// the DTO rather than from ActivationStatus.
        /// </summary>
        public static bool DeviceHasPortComplexityPortingError(LineActivationStatusDTO lineActivationStatus)
        {
            return lineActivationStatus.ActivationStatusType == ActivationStatusType.Error
                   && lineActivationStatus.PortingErrorCode.IsNotNullOrWhiteSpace()
                   && lineActivationStatus.PortingErrorCode.Contains(_6gErrorCode);
        }

        /// <summary>
        /// Matches the 6P code under the same Error-status and non-blank guards as the 6G check.
        /// </summary>
        public static bool DeviceHas6PPortingError(DeviceV2 device)
        {
            return device.ActivationStatus == ActivationStatusType.Error
                   && device.PortingErrorCode.IsNotNullOrWhiteSpace()
                   && device.PortingErrorCode.Contains(_6pErrorCode);
        }

        public static bool DeviceHas6PPortingError(LineActivationStatusDTO lineActivationStatus)
        {
            return lineActivationStatus.ActivationStatusType == ActivationStatusType.Error
                   && lineActivationStatus.PortingErrorCode.IsNotNullOrWhiteSpace()
                   && lineActivationStatus.PortingErrorCode.Contains(_6pErrorCode);
        }

        /// <summary>
        /// The checks from here on share this pattern, and each is tied to one constant. As the
        /// method names give them, 8A is account number, 8B SSN or tax ID, 8C password or PIN, 8D
        /// ZIP code, 8E first name, 8F last name and 8G business name.
        /// </summary>
        public static bool DeviceHasAccountNumberPortingError(DeviceV2 device)
        {
            return device.ActivationStatus == ActivationStatusType.Error
                   && device.PortingErrorCode.IsNotNullOrWhiteSpace()
                   && device.PortingErrorCode.Contains(_8aErrorCode);
        }

        public static bool DeviceHasAccountNumberPortingError(LineActivationStatusDTO lineActivationStatus)
        {
            return lineActivationStatus.ActivationStatusType == ActivationStatusType.Error
                   && lineActivationStatus.PortingErrorCode.IsNotNullOrWhiteSpace()
                   && lineActivationStatus.PortingErrorCode.Contains(_8aErrorCode);
        }

        /// <summary>
        /// Example: status Error with code "8B" makes this true, while the 8A check on the same
        /// device stays false.
        /// </summary>
        public static bool DeviceHasSsnTaxIdPortingError(DeviceV2 device)
        {
            return device.ActivationStatus == ActivationStatusType.Error
                   && device.PortingErrorCode.IsNotNullOrWhiteSpace()
                   && device.PortingErrorCode.Contains(_8bErrorCode);
        }

        public static bool DeviceHasSsnTaxIdPortingError(LineActivationStatusDTO lineActivationStatus)
        {
            return lineActivationStatus.ActivationStatusType == ActivationStatusType.Error
                   && lineActivationStatus.PortingErrorCode.IsNotNullOrWhiteSpace()
                   && lineActivationStatus.PortingErrorCode.Contains(_8bErrorCode);
        }

        public static bool DeviceHasPasswordPinPortingError(DeviceV2 device)
        {
            return device.ActivationStatus == ActivationStatusType.Error
                   && device.PortingErrorCode.IsNotNullOrWhiteSpace()
                   && device.PortingErrorCode.Contains(_8cErrorCode);
        }

        public static bool DeviceHasPasswordPinPortingError(LineActivationStatusDTO lineActivationStatus)
        {
            return lineActivationStatus.ActivationStatusType == ActivationStatusType.Error
                   && lineActivationStatus.PortingErrorCode.IsNotNullOrWhiteSpace()
                   && lineActivationStatus.PortingErrorCode.Contains(_8cErrorCode);
        }

        public static bool DeviceHasZipCodePortingError(DeviceV2 device)
        {
            return device.ActivationStatus == ActivationStatusType.Error
                   && device.PortingErrorCode.IsNotNullOrWhiteSpace()
                   && device.PortingErrorCode.Contains(_8dErrorCode);
        }

        public static bool DeviceHasZipCodePortingError(LineActivationStatusDTO lineActivationStatus)
        {
            return lineActivationStatus.ActivationStatusType == ActivationStatusType.Error
                   && lineActivationStatus.PortingErrorCode.IsNotNullOrWhiteSpace()
                   && lineActivationStatus.PortingErrorCode.Contains(_8dErrorCode);
        }

        public static bool DeviceHasFirstNamePortingError(DeviceV2 device)
        {
            return device.ActivationStatus == ActivationStatusType.Error
                   && device.PortingErrorCode.IsNotNullOrWhiteSpace()
                   && device.PortingErrorCode.Contains(_8eErrorCode);
        }

        public static bool DeviceHasFirstNamePortingError(LineActivationStatusDTO lineActivationStatus)
        {
            return lineActivationStatus.ActivationStatusType == ActivationStatusType.Error
                   && lineActivationStatus.PortingErrorCode.IsNotNullOrWhiteSpace()
                   && lineActivationStatus.PortingErrorCode.Contains(_8eErrorCode);
        }

        public static bool DeviceHasLastNamePortingError(DeviceV2 device)
        {
            return device.ActivationStatus == ActivationStatusType.Error
                   && device.PortingErrorCode.IsNotNullOrWhiteSpace()
                   && device.PortingErrorCode.Contains(_8fErrorCode);
        }

        public static bool DeviceHasLastNamePortingError(LineActivationStatusDTO lineActivationStatus)
        {
            return lineActivationStatus.ActivationStatusType == ActivationStatusType.Error
                   && lineActivationStatus.PortingErrorCode.IsNotNullOrWhiteSpace()
                   && lineActivationStatus.PortingErrorCode.Contains(_8fErrorCode);
        }

        /// <summary>
        /// "8G" is also matched as a substring, so a string holding several codes can report a
        /// business-name error alongside other errors.
        /// </summary>
        public static bool DeviceHasBusinessNamePortingError(DeviceV2 device)
        {
            return device.ActivationStatus == ActivationStatusType.Error
                   && device.PortingErrorCode.IsNotNullOrWhiteSpace()
                   && device.PortingErrorCode.Contains(_8gErrorCode);
        }

        public static bool DeviceHasBusinessNamePortingError(LineActivationStatusDTO lineActivationStatus)
        {
            return lineActivationStatus.ActivationStatusType == ActivationStatusType.Error
                   && lineActivationStatus.PortingErrorCode.IsNotNullOrWhiteSpace()
                   && lineActivationStatus.PortingErrorCode.Contains(_8gErrorCode);
        }
    }
}

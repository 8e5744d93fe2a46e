/*
 * Holds per-account state as read-write properties: display name, account numbers, pages under
 * maintenance, terms acceptance and account status. It also exposes an account handler that
 * callers can replace through its setter.
 */
using System.Collections.Generic;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.Managers.Interfaces
{
    public interface IAccountManager
    {
        string DisplayName { get; set; }
        string AccountNumber { get; set; }
        string MobileAccountNumber { get; set; }
        List<PagesUnderMaintenance> PagesUnderMaintenance { get; set; }
        bool HasAcceptedTermsAndConditions { get; set; }
        IAccountHandler AccountHandler { get; set; }
        AccountStatus AccountStatus { get; set; }
    }
}

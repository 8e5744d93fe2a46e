/*
 * Account session contract: SignIn takes credentials, a remember-me flag and an optional IMEI and
 * returns a string. SignOut navigates to sign-in unless told not to, and the getters return
 * account identifiers and type.
 */
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Services.Interfaces
{
    public interface IAccountService
    {
        Task<string> SignIn(string username, string password, bool rememberMe, string imeiNumber = null);
        void SignOut(bool shouldNavigateToSignInpage = true);
        void ClearSessionCache();
        string GetPartnerType();
        string GetBillingDivisionID();
        string GetBillingID();
        string GetPrinciple();
        string GetAgent();
        string GetSystem();
        CustomerType GetCustomerType();
        string GetBillingDivision();
    }
}

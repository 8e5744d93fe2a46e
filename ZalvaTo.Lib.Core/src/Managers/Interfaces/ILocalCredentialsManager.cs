/*
 * Reads, writes and checks credentials in secure storage through asynchronous calls, while
 * deletion is synchronous. Two flags track whether the current and stored usernames match and
 * whether the user opted to save credentials.
 */
using System.Threading.Tasks;

namespace ZalvaTo.Lib.Core.Managers.Interfaces
{
    public interface ILocalCredentialsManager
    {
        bool CurrentAndStoredUsernameMatch { get; set; }

        bool UserOptedForSaveUsernameAndPassword { get; set; }

        Task<bool> DoCredentialsExistInSecureStorage();

        Task<string> GetPassword();

        Task<string> GetUsername();

        Task SetCredentials(string username, string password);

        Task UpdateCurrentAndStoredUsernameMatch(string currentUsername);

        void DeleteCredentials();
    }
}

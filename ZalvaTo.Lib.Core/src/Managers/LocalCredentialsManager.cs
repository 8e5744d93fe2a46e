using System;
using ZalvaTo.Lib.Core.Helpers;
using System.Threading.Tasks;
using System.Collections.Generic;
using ZalvaTo.Lib.Core.Container;
using Xamarin.Essentials;
using ZalvaTo.Lib.Core.Models;
using Newtonsoft.Json;
using System.Linq;
using ZalvaTo.Lib.Core.Managers.Interfaces;

namespace ZalvaTo.Lib.Core.Managers
{
    /// <summary>
    /// Stores one saved account, holding the username and password, as a JSON list in SecureStorage
    /// under a fixed service key.
    /// </summary>
    public class LocalCredentialsManager : ILocalCredentialsManager
    {
        private readonly string TAG = typeof(LocalCredentialsManager).Name;
        private readonly ILocalStorageManager _localStorageManager =
            DependencyContainer.Get<ILocalStorageManager>();
        private const string _passwordKey = "Password";

        /// <summary>
        /// The service ID used to save the account in the secure credential manager
        /// </summary>
        private const string _serviceId = "melleria_LocalCredentialsManager_serviceId";

        private const string _userOptedForSaveUsernameAndPasswordKey = "UserOptedForSaveUsernameAndPassword";

        public bool CurrentAndStoredUsernameMatch { get; set; }

        public bool UserOptedForSaveUsernameAndPassword
        {
            get => _localStorageManager.GetBoolean(_userOptedForSaveUsernameAndPasswordKey, false);
            set => _localStorageManager.PutBoolean(_userOptedForSaveUsernameAndPasswordKey, value);
        }

        public async Task<bool> DoCredentialsExistInSecureStorage()
        {
            try
            {
                // An empty or unreadable list counts as no credentials. Storage errors also return
                // false.
                return (await FindAccountsForService(_serviceId)).Any();
            }
            catch (Exception e)
            {
                Logger.Error(TAG, "LocalCredentialsManager - DoCredentialsExistAsync()", e);
                return false;
            }
        }

        public async Task<string> GetPassword()
        {
            try
            {
                // If no account is stored, FirstOrDefault gives null and the access throws. The
                // catch then returns an empty string.
                return (await GetCredentials()).Properties[_passwordKey] ?? string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public async Task<string> GetUsername()
        {
            try
            {
                // Returns an empty string if no account is stored, because the null access is
                // caught.
                return (await GetCredentials()).Username;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public async Task SetCredentials(string username, string password)
        {
            try
            {
                // Removes the previous entry first. The list read below should therefore be empty,
                // so only one account ends up saved.
                DeleteCredentials();

                var properties = new Dictionary<string, string>
                {
                    { _passwordKey, password }
                };
                var accountToBeSaved = new Account(username, properties);
                var listToBeSaved = await FindAccountsForService(_serviceId);

                listToBeSaved.Add(accountToBeSaved);
                var serializedListToBeSaved = JsonConvert.SerializeObject(listToBeSaved);
                await SecureStorage.SetAsync(_serviceId, serializedListToBeSaved);
            }
            catch (Exception e)
            {
                Logger.Error(TAG, "LocalCredentialsManager - SetCredentials()", e);
            }
        }

        public async Task UpdateCurrentAndStoredUsernameMatch(string currentUsername)
        {
            try
            {
                // GetUsername catches its own errors, so a missing account compares "" with
                // currentUsername.
                CurrentAndStoredUsernameMatch = await GetUsername() == currentUsername;
            }
            catch (NullReferenceException)
            {
                CurrentAndStoredUsernameMatch = true;
            }
            catch (Exception)
            {
                CurrentAndStoredUsernameMatch = false;
            }
        }

        /// <summary>
        /// Errors are logged and not rethrown, because removing a missing key can fail on some
        /// platforms.
        /// </summary>
        public void DeleteCredentials()
        {
            try
            {
                // On Android, this call will fail if the credentials do not exist.
                SecureStorage.Remove(_serviceId);            
            }
            catch (Exception e)
            {
                //catch so if the user has no credentials we do not crash
                Logger.Error(TAG, "LocalCredentialsManager - DeleteCredentialsAsync()", e);
            }
        }

        /// <summary>
        /// Retrieves the first account that is safe stored for our service id or returns null.
        /// WARNING: This will cause the app to crash if the phone is PIN locked during authentication. The phone must first be PIN unlocked.
        /// </summary>
        private async Task<Account> GetCredentials()
        {
            var retrieved = await FindAccountsForService(_serviceId);
            return retrieved.FirstOrDefault();
        }

        /// <summary>
        /// Retrieves all the saved credentials from secure storage for a specific service id
        /// WARNING: This will cause the app to crash if the phone is PIN locked during authentication. The phone must first be PIN unlocked.
        /// </summary>
        /// <param name="serviceId">The service id the credentials are stored under</param>
        private async Task<List<Account>> FindAccountsForService(string serviceId)
        {
            // GetAsync returns null when nothing is stored; deserializing that throws, and the
            // catch turns it into an empty list.
            var serializedAccountsFromStorage = await SecureStorage.GetAsync(serviceId);

            List<Account> accounts;

            try
            {
                accounts = JsonConvert.DeserializeObject<List<Account>>(serializedAccountsFromStorage);
            }
            catch (Exception e)
            {
                //this method can throw on due to a null serialized account object, 
                //create a new account list array if that is the case. we should
                //continue and save new credentials
                Logger.Error(TAG, "LocalCredentialsManager - FindAccountsForServiceAsync()", e);
                accounts = new List<Account>();
            }

            return accounts;
        }

        /// <summary>
        /// Copies the accounts to the current key and then overwrites the old key with an empty
        /// list. Nothing is copied if the old key holds no accounts.
        /// </summary>
        private async Task AttemptMigration(string deprecatedServiceId)
        {
            List<Account> accountsInDeprecatedStorage = null;
            try
            {
                accountsInDeprecatedStorage = await FindAccountsForService(deprecatedServiceId);
            }
            catch (Exception e)
            {
                Logger.Error(TAG, "LocalCredentialsManager - AttemptMigration + Url: " + deprecatedServiceId, e);
            }

            if (accountsInDeprecatedStorage != null && accountsInDeprecatedStorage.Count > 0)
            {
                //move creds from deprecated key to persistent key and remove the deprecated key
                await SecureStorage.SetAsync(_serviceId, JsonConvert.SerializeObject(accountsInDeprecatedStorage));

                var blankAccountList = JsonConvert.SerializeObject(new List<Account>());
                await SecureStorage.SetAsync(deprecatedServiceId, blankAccountList);
            }
        }
    }
}

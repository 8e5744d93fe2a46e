/*
 * Adapters that plug the app into the chat SDK's callback interfaces. Deep links and web links are
 * passed on to the presenter. The login handler builds the SDK user from the encrypted account
 * number and a session token. The request context provider returns that token on each SDK request.
 * The chat event handler either renews the app's authentication timer or runs the expiry callback.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Runtime;
using AndroidX.Fragment.App;
using Com.Selrania.Chatsdk.Handler;
using Java.Lang;
using Java.Util;
using Org.Json;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Managers;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Presenter.Interfaces;
using ZalvaTo.Lib.Core.Services.Interfaces;
using Activity = Android.App.Activity;
using SELRANIA = Com.Selrania.Chatsdk.SELRANIA;
using SELRANIAUser = Com.Selrania.Chatsdk.SELRANIAUser;
using Fragment = AndroidX.Fragment.App.Fragment;
using IASAPPRequestContextProvider = Com.Selrania.Chatsdk.IASAPPRequestContextProvider;

namespace ZalvaTo.App.Droid.SELRANIAHandlers
{
    public class SELRANIADeepLinkHandler : Object, IASAPPDeepLinkHandler
    {
        private readonly IPresenter _presenter;

        public SELRANIADeepLinkHandler(IPresenter presenter)
        {
            _presenter = presenter;
        }

        public void HandleSELRANIADeepLink(string url, JSONObject data, Activity context)
        {
            // With no data the presenter gets an empty dictionary rather than null. Otherwise the
            // JSON text is read as a flat map of strings.
            var deepLinkOptions = new Dictionary<string, string>();

            if (data != null)
            {
                deepLinkOptions = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(data.ToString());
            }

            _presenter.DeepLink(url, deepLinkOptions);
        }
    }

    public class SELRANIARequestContextProvider : Object, IASAPPRequestContextProvider
    {
        private readonly string _token;

        public SELRANIARequestContextProvider(string jwt)
        {
            _token = jwt;
        }

        /// <summary>
        /// The user and refresh flag are ignored. Every call returns the token captured at
        /// construction under Auth, then Token.
        /// </summary>
        public IDictionary<string, Object> GetSELRANIARequestContext(SELRANIAUser user, bool refreshContext)
        {
            HashMap authMap = new HashMap();
            authMap.Put("Token", _token);

            return new Dictionary<string, Object>() {{"Auth", authMap}};
        }
    }

    public class SELRANIAWebLinkHandler : Object, IASAPPWebLinkHandler
    {
        private readonly IPresenter _presenter;

        public SELRANIAWebLinkHandler(IPresenter presenter)
        {
            _presenter = presenter;
        }

        public void HandleSELRANIAWebLink(string uri, Activity p1)
        {
            _presenter?.WebLink(uri);
        }
    }

    public class SELRANIAUserLoginHandler : Object, IASAPPUserLoginHandler
    {
        private readonly IAuthenticationService _authenticationService;
        private readonly IAccountManager _accountManager;
        private SELRANIA _instance;

        public SELRANIAUserLoginHandler(SELRANIA instance, IAuthenticationService authenticationService, IAccountManager accountManager)
        {
            _instance = instance;
            _authenticationService = authenticationService;
            _accountManager = accountManager;
        }

        /// <summary>
        /// The SDK user is set only after the session request completes. It is replaced each time
        /// the SDK asks for a login, and the request code and activity arguments are not used.
        /// </summary>
        public async void LoginSELRANIAUser(int p0, Activity p1)
        {
            string userIdentifier = _accountManager?.AccountNumber.Encrypt();
            var sessionWrapper = await _authenticationService?.GetSELRANIASession();
            string session = sessionWrapper;
            
            _instance.User = new SELRANIAUser(userIdentifier, new SELRANIARequestContextProvider(session)); 
        }
    }

    public class SELRANIAChatEventHandler : Object, IASAPPChatEventHandler
    {
        System.Action _handleTokenExpiration { get; set; }
        readonly IAuthenticationManager _authenticationManager;

        public SELRANIAChatEventHandler(System.Action handleTokenExpiration, IAuthenticationManager authenticationManager)
        {
            _handleTokenExpiration = handleTokenExpiration;
            _authenticationManager = authenticationManager;
        }

        void IASAPPChatEventHandler.Handle(string name, IDictionary<string, Object> data)
        {
            // Every chat event, whatever its name or data, counts as activity. While authenticated
            // it restarts the session timer; otherwise the expiry callback runs.
            if (_authenticationManager.IsAuthenticated) _authenticationManager.ResetTimer();
            else _handleTokenExpiration?.Invoke();
        }
    }
}

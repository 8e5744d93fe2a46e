// Stand-in for the chat SDK (Com.Selrania.Chatsdk) and Android's Org.Json.JSONObject: keeps the configuration, user and handlers; OpenChat shows the chat being opened on the host's screen; FollowDeepLink is a person tapping a link the agent sent in the open chat.
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Com.Selrania.Chatsdk.Handler;

namespace Com.Selrania.Chatsdk
{
    public class SELRANIAConfig : Java.Lang.Object
    {
        public SELRANIAConfig(string appId, string apiHostName, string clientSecret) { AppId = appId; ApiHostName = apiHostName; ClientSecret = clientSecret; }
        public string AppId { get; }
        public string ApiHostName { get; }
        public string ClientSecret { get; }
    }

    public class SELRANIAUser : Java.Lang.Object
    {
        public SELRANIAUser(string userIdentifier, IASAPPRequestContextProvider requestContextProvider)
        {
            UserIdentifier = userIdentifier;
            RequestContextProvider = requestContextProvider;
        }
        public string UserIdentifier { get; }
        public IASAPPRequestContextProvider RequestContextProvider { get; }
        public bool IsAnonymousUser => UserIdentifier == null;
    }

    public interface IASAPPRequestContextProvider
    {
        IDictionary<string, Java.Lang.Object> GetSELRANIARequestContext(SELRANIAUser user, bool refreshContext);
    }

    public class SELRANIA : Java.Lang.Object
    {
        SELRANIA(Application application, SELRANIAConfig config) { Application = application; Config = config; }

        public static SELRANIA Instance { get; private set; }
        public static void Init(Application application, SELRANIAConfig config) => Instance = new SELRANIA(application, config);

        public Application Application { get; }
        public SELRANIAConfig Config { get; }
        public SELRANIAUser User { get; set; }
        public bool DebugLoggingEnabled { get; private set; }
        public bool DoesSELRANIAActivityExist { get; private set; }
        public IASAPPDeepLinkHandler DeepLinkHandler { get; set; }
        public IASAPPUserLoginHandler UserLoginHandler { get; set; }
        public IASAPPWebLinkHandler WebLinkHandler { get; set; }
        public IASAPPChatEventHandler ChatEventHandler { get; set; }
        /// <summary>The user of each chat opened, oldest first.</summary>
        public List<SELRANIAUser> OpenedChats { get; } = new List<SELRANIAUser>();

        public void SetDebugLoggingEnabled(bool enabled) => DebugLoggingEnabled = enabled;

        public void OpenChat(Context context)
        {
            OpenedChats.Add(User);
            DoesSELRANIAActivityExist = true;
            ActivityHost.ShowMessage("Chat opened for " + (User == null || User.IsAnonymousUser ? "an anonymous user" : "user " + User.UserIdentifier));
        }

        /// <summary>A link in the open chat is tapped: the app's deep-link handler gets its address and JSON data.</summary>
        public void FollowDeepLink(string url, string json, Activity context)
        {
            if (DoesSELRANIAActivityExist) DeepLinkHandler?.HandleSELRANIADeepLink(url, json == null ? null : new Org.Json.JSONObject(json), context);
        }
    }
}

namespace Com.Selrania.Chatsdk.Handler
{
    public interface IASAPPDeepLinkHandler { void HandleSELRANIADeepLink(string url, Org.Json.JSONObject data, Activity context); }
    public interface IASAPPWebLinkHandler { void HandleSELRANIAWebLink(string uri, Activity context); }
    public interface IASAPPUserLoginHandler { void LoginSELRANIAUser(int requestCode, Activity context); }
    public interface IASAPPChatEventHandler { void Handle(string name, IDictionary<string, Java.Lang.Object> data); }
}

namespace Org.Json
{
    public class JSONObject : Java.Lang.Object
    {
        readonly string _json;
        /// <summary>
        /// The text is kept unparsed, so invalid JSON raises no JSONException as it does on
        /// Android, and ToString returns the text unchanged rather than re-serialized.
        /// </summary>
        public JSONObject(string json) { _json = json; }
        public override string ToString() => _json;
    }
}

/*
 * Exposes the Application and its dark-mode state, and applies an activity's theme.
 */
using Android.App;

namespace ZalvaTo.App.Droid.Managers.Interfaces
{
    public interface IApplicationManager
    {
        Application Application { get; }
        bool IsDarkModeTurnedOn { get; }

        void SetAppTheme(Activity activity);
    }
}

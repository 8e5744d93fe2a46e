/*
 * Opens the auto pay screen; it takes no extras and hosts one fragment.
 */
using Android.App;
using Android.Content;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Activities
{
    [Activity(Label = "", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class AutoPayActivity : BaseActivity
    {
        public static Intent NewIntent(Context context)
        {
            return new Intent(context, typeof(AutoPayActivity));
        }

        protected override void ConfigureFragments()
        {
            // Reuses a restored fragment if present, else adds a fresh one.
            var fragment = FindFragment<AutoPayFragment>(Resource.Id.activity_container);
            if (fragment == null)
            {
                fragment = AutoPayFragment.NewInstance();
                AddFragment<AutoPayViewModel>(fragment);
            }
            GetScreenViewModel = () => fragment.ViewModel;
        }
    }
}

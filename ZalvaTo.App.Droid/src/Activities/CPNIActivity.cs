/*
 * Opens the CPNI screen with sign-in details. NewIntent stores the username, password and
 * remember-me flag as extras. RetrieveExtras reads them back into fields, and ConfigureFragments
 * hands those fields to a new CPNIFragment. The fields must be filled before ConfigureFragments
 * runs, or the fragment is built from null strings and false.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Activities
{
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    public class CPNIActivity : BaseActivity
    {
        private string _username;
        private string _password;
        private bool _rememberMe;
        
        public static Intent NewIntent(Context context, string username, string password, bool rememberMe)
        {
            var intent = new Intent(context, typeof(CPNIActivity));
            
            // These keys must match the ones read in RetrieveExtras exactly, or the values arrive
            // as null or false.
            intent.PutExtra("_username", username);
            intent.PutExtra("_password", password);
            intent.PutExtra("_rememberMe", rememberMe);
            
            return intent;
        }

        protected override void RetrieveExtras()
        {
            // The base extras are read first, then this screen's own values.
            base.RetrieveExtras();

            _username = Intent.GetStringExtra("_username");
            _password = Intent.GetStringExtra("_password");
            // If the flag is absent it reads as false; absent strings come back as null.
            _rememberMe = Intent.GetBooleanExtra("_rememberMe", false);
        }

        protected override bool DisplaySupportActionBar => false;

        protected override void ConfigureFragments()
        {
            var fragment = FindFragment<CPNIFragment>(Resource.Id.Activity_FrameLayout);
			
            // The credentials reach only a newly created fragment; a reused fragment keeps the
            // values it was made with.
            if (fragment == null)
            {
                fragment = CPNIFragment.NewInstance(_username, _password, _rememberMe);
                AddFragment<CPNIViewModel>(fragment, Resource.Id.Activity_FrameLayout);
            }

            GetScreenViewModel = () => fragment.ViewModel;
        }
    }
}

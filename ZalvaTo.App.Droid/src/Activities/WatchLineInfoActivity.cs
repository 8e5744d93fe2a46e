/*
 * Shows information for a watch line, given its line id and a flag named
 * _shouldNotNavigateForward. NewIntent stores both under field-name keys, and RetrieveExtras reads
 * them after the base extras. ConfigureFragments passes them to a new fragment if the container
 * holds none.
 */
using Android.App;
using Android.Content;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Activities
{

    [Activity(Label = "WatchLineInfoActivity", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class WatchLineInfoActivity : BaseActivity
    {
        private string _lineId;

        private bool _shouldNotNavigateForward;

        public static Intent NewIntent(Context context, string lineId, bool shouldNotNavigateForward = true)
        {
            var intent = new Intent(context, typeof(WatchLineInfoActivity));
            intent.PutExtra(nameof(_lineId), lineId);
            intent.PutExtra(nameof(_shouldNotNavigateForward), shouldNotNavigateForward);
            return intent;
        }

        protected override void RetrieveExtras()
        {
            base.RetrieveExtras();
            _lineId = Intent.GetExtra<string>(nameof(_lineId));
            // The read default is false, while NewIntent defaults the flag to true. NewIntent
            // always writes the extra, so the false default only applies to intents built
            // elsewhere.
            _shouldNotNavigateForward = Intent.GetBooleanExtra(nameof(_shouldNotNavigateForward), false);
        }

        protected override void ConfigureFragments()
        {
            var fragment = FindFragment<WatchLineInfoFragment>(Resource.Id.activity_container);
            if (fragment == null)
            {
                fragment = WatchLineInfoFragment.NewInstance(_lineId, _shouldNotNavigateForward);
                AddFragment<WatchLineInfoViewModel>(fragment);
            }
            GetScreenViewModel = () => { return fragment.ViewModel; };
        }
    }
}

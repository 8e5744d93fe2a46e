/*
 * Hosts the SIM card instructions screen. It needs no extras: it adds a
 * SimCardInstructionsFragment when the container has none and exposes that fragment's view model.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Activities
{
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SimCardInstructionsActivity : BaseActivity
    {
        public static Intent NewIntent(Context context)
        {
            return new Intent(context, typeof(SimCardInstructionsActivity));
        }

        protected override void ConfigureFragments()
        {
            var fragment = FindFragment<SimCardInstructionsFragment>(Resource.Id.screenContainer);
            // A fragment restored after the activity is recreated is kept, so the instructions are
            // not added twice.
            if (fragment == null)
            {
                fragment = SimCardInstructionsFragment.NewInstance();
                AddFragment<SimCardInstructionsViewModel>(fragment, Resource.Id.screenContainer);
            }
            GetScreenViewModel = () => fragment.ViewModel;
        }
    }
}

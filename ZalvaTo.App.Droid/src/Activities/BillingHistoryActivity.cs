/*
 * Hosts the billing history screen. NewIntent builds a launch intent with no extras.
 * ConfigureFragments places a BillingHistoryFragment in the activity's frame layout and exposes
 * that fragment's view model.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Activities
{
    [Activity(Label = "",  ScreenOrientation = ScreenOrientation.Portrait)]
    public class BillingHistoryActivity : BaseActivity
    {
        public static Intent NewIntent(Context context)
        {
            var intent = new Intent(context, typeof(BillingHistoryActivity));

            return intent;
        }

	    protected override void ConfigureFragments()
	    {
		    // A fragment already in the container is reused, so a new one is created and added
		    // only when this lookup returns null.
		    var fragment = FindFragment<BillingHistoryFragment>(Resource.Id.Activity_FrameLayout);
			
		    if (fragment == null)
		    {
			    fragment = BillingHistoryFragment.NewInstance();
			    AddFragment<BillingHistoryViewModel>(fragment, Resource.Id.Activity_FrameLayout);
		    }

		    // The lambda reads fragment.ViewModel each time it is called, not once when it is
		    // assigned.
		    GetScreenViewModel = () => fragment.ViewModel;
	    }
    }
}

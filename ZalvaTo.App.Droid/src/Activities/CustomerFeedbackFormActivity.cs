/*
 * Hosts the customer feedback form. It derives from BaseEditFieldActivity, so it inherits the
 * EditOptions field filled from the intent extras. It places a CustomerFeedbackFormFragment in the
 * frame layout.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Activities
{
    [Activity(Label = "",  ScreenOrientation = ScreenOrientation.Portrait)]
    public class CustomerFeedbackFormActivity : BaseEditFieldActivity
    {
        /// <summary>
        /// The intent carries no extras of its own.
        /// </summary>
        public static Intent NewIntent(Context context)
        {
            var intent = new Intent(context, typeof(CustomerFeedbackFormActivity));

            return intent;
        }

        protected override void ConfigureFragments()
        {
            var fragment = FindFragment<CustomerFeedbackFormFragment>(Resource.Id.Activity_FrameLayout);
			
            // A new fragment is added only if none already sits in the container.
            if (fragment == null)
            {
                fragment = CustomerFeedbackFormFragment.NewInstance();
                AddFragment<CustomerFeedbackFormViewModel>(fragment, Resource.Id.Activity_FrameLayout);
            }

            GetScreenViewModel = () => fragment.ViewModel;
        }
    }
}

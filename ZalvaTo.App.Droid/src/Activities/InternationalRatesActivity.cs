/*
 * Shows international rates for one country, whose id travels in the intent under "_countryId".
 * RetrieveExtras reads it after the base extras. ConfigureFragments creates an
 * InternationalRatesFragment for that id unless one already sits in dynamic_fragment. This screen
 * also overrides DisplaySupportActionBar to show the support action bar.
 */
using Android.Content;
using Android.Views;
using ZalvaTo.App.Droid.Fragments;
using static ZalvaTo.App.Droid.Injection.Presenter;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Activities
{
    [Android.App.ActivityAttribute(
    Label = "",
    ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class InternationalRatesActivity : BaseActivity
    {
        #region Variables
        private string _countryId;
        #endregion

        #region Activity Methods
        public static Intent NewIntent(Context context, string countryId)
        {
            var intent = new Intent(context, typeof(InternationalRatesActivity));
           
            intent.PutExtra("_countryId", countryId);

            return intent;
        }

        protected override void RetrieveExtras()
        {
            base.RetrieveExtras();

            // Null when the extra is missing; that null is then passed to a new fragment.
            _countryId = this.Intent.GetStringExtra("_countryId");
        }
        #endregion

        #region BasePresenterView Implementation
        protected override bool DisplaySupportActionBar => true;
        #endregion

        #region IBasePresenterView Implementation
        protected override void ConfigureFragments()
        {
            var fragment = this.FindFragment<InternationalRatesFragment>(Resource.Id.dynamic_fragment);

            if (fragment == null)
            {
                // The country id reaches only a newly created fragment; one restored after
                // recreation is reused as it is.
                fragment = InternationalRatesFragment.NewInstance(_countryId);

                AddFragment<InternationalRatesViewModel>(fragment, Resource.Id.dynamic_fragment);
            }

            // Returns the view model of whichever fragment ends up in the container.
            GetScreenViewModel = () => { return fragment.ViewModel; };
        }
        #endregion
    }
}

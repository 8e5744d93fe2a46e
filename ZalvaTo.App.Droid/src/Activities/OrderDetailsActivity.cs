/*
 * Shows details for a single order whose number is passed as a string extra. RetrieveExtras reads
 * it with the same key after the base extras. ConfigureFragments creates an OrderDetailsFragment
 * for that number unless one already exists in dynamic_fragment, and points GetScreenViewModel at
 * its view model.
 */
using Android.Content;
using AndroidX.Fragment.App;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Fragments;
using static ZalvaTo.App.Droid.Injection.Presenter;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Activities
{
    [Android.App.ActivityAttribute(
        Label = "",
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class OrderDetailsActivity : BaseActivity
    {
        #region Variables
        private string _orderNumber;
        #endregion

        #region Activity Methods
        public static Intent NewIntent(Context context, string orderNumber)
        {
            Intent intent = new Intent(context, typeof(OrderDetailsActivity));
            intent.PutExtra("_orderNumber", orderNumber);

            return intent;
        }

        protected override void RetrieveExtras()
        {
            base.RetrieveExtras();

            // Reads through the generic GetExtra with the key written in NewIntent.
            _orderNumber = this.Intent.GetExtra<string>("_orderNumber");
        }
        #endregion

        #region IBasePresenterView Implementation
        protected override void ConfigureFragments()
        {
            var fragment = this.FindFragment<OrderDetailsFragment>(Resource.Id.dynamic_fragment);

            if (fragment == null)
            {
                // A fragment restored after recreation is reused, so the order number reaches only
                // a newly created one.
                fragment = OrderDetailsFragment.NewInstance(_orderNumber);
                AddFragment<OrderDetailsViewModel>(fragment, Resource.Id.dynamic_fragment);
            }

            GetScreenViewModel = () => { return fragment.ViewModel; };
        }
        #endregion
    }
}

/*
 * Hosts the orders list screen in the dynamic fragment slot. NewIntent carries no extras.
 * ConfigureFragments either reuses a fragment that the fragment manager restored or creates and
 * adds a new one. It then points GetScreenViewModel at that fragment, so the view model is read
 * when asked rather than at setup.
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
    /// <summary>
    /// Lists orders; no extras are needed.
    /// </summary>
    [Android.App.ActivityAttribute(
        Label = "",
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class OrdersActivity : BaseActivity
    {
        #region Activity Methods
        /// <summary>
        /// The intent has no flags and the activity keeps the default launch mode, so each launch
        /// stacks a new orders screen.
        /// </summary>
        public static Intent NewIntent(Context context)
        {
            Intent intent = new Intent(context, typeof(OrdersActivity));

            return intent;
        }
        #endregion

        #region IBasePresenterView Implementation
        protected override void ConfigureFragments()
        {
            // Avoids adding a second fragment after activity recreation.
            var fragment = this.FindFragment<OrdersFragment>(Resource.Id.dynamic_fragment);

            if (fragment == null)
            {
                fragment = OrdersFragment.NewInstance();
                AddFragment<OrdersViewModel>(fragment, Resource.Id.dynamic_fragment);
            }

            // Lazy view model lookup through the attached fragment.
            GetScreenViewModel = () => { return fragment.ViewModel; };
        }
        #endregion
    }
}

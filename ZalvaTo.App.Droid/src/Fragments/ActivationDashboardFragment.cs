/*
 * Shows an activation dashboard for one order. NewInstance packs a manual-delivery flag and an
 * order number into the argument bundle. RetrieveArguments copies them into fields, and
 * CreateViewModel builds the view model from those fields. SetupActions hands the view model two
 * callbacks. The data-loaded callback fills a stack layout with section views and colors each
 * nested sub-section red or green by its error state. The dismiss callback opens the dashboard
 * activity.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Helpers;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Fragments
{
    public class ActivationDashboardFragment : BaseFragment<ActivationDashboardViewModel>
    {
		bool _hasManualDeliveryConfirmed;
		string _orderNumber;

		LinearLayout _devicesStackLayout;

        /// <summary>
        /// The bundle keys written here must match the keys read back in RetrieveArguments
        /// character for character.
        /// </summary>
        public static ActivationDashboardFragment NewInstance(bool hasManualDeliveryConfirmed, string orderNumber)
        {
			var bundle = new Bundle();
			bundle.PutArg("_hasManualDeliveryConfirmed", hasManualDeliveryConfirmed);
			bundle.PutArg("_orderNumber", orderNumber);

			var fragment = new ActivationDashboardFragment();
			fragment.Arguments = bundle;

            return fragment;
        }

        protected override void RetrieveArguments()
		{
			base.RetrieveArguments();

			_hasManualDeliveryConfirmed = Arguments.GetArg<bool>("_hasManualDeliveryConfirmed");
			_orderNumber = Arguments.GetArg<string>("_orderNumber");
		}

		/// <summary>
		/// Reads the fields set in RetrieveArguments, so those arguments must already be retrieved
		/// when this runs.
		/// </summary>
		protected override ActivationDashboardViewModel CreateViewModel() => ActivationDashboardViewModel.NewInstance(_hasManualDeliveryConfirmed, _orderNumber);
		protected override bool DisplaysUpArrow => true;
		protected override int SwipeRefreshLayoutResourceId => Resource.Id.baseSwitchTabOrCardFragmentSwipeRefreshLayout;
		protected override int FragmentLayout => Resource.Layout.ActivationDashboardFragment;

        protected override void FindViews(View view)
        {
            base.FindViews(view);
			view.FindView(ref _devicesStackLayout, Resource.Id.devicesStackLayout);
        }

        protected override void SetupActions()
        {
            base.SetupActions();
			// The view model invokes these delegates itself, so nothing happens on load or dismiss
			// until this assignment runs.
			ViewModel.OnDataLoaded = OnLoadData;
			ViewModel.OnScreenDismiss = OnNavigateToActivityLandingPage;
        }

		void OnLoadData()
        {
			// Returns without changing the layout when the view model or its section list is null,
			// so an early callback is harmless.
			if (ViewModel == null || ViewModel.ActivationDashboardSectionViewModels == null)
			{
				return;
			}

			_devicesStackLayout.GenerateStackOfDevicesListViews(Context, ViewModel.ActivationDashboardSectionViewModels);

			foreach (var child in _devicesStackLayout.GetChildViews())
			{
				// Color Sub Section Views
				if (child.GetType() == typeof(ActivationDashboardSectionView))
				{
					var section = child as ActivationDashboardSectionView;

					// Only sections that carry a sub-section view model are searched for a
					// sub-section view to color.
					if (section.ViewModel.ActivationDashboardSubSectionViewModel != null)
					{
						AttemptToFindAndColorActivationDashboardSubSectionView(section);
					}
				}
			}
        }

		/// <summary>
		/// If it's not the requested view class, recursively loop through all its children views until it finds it.
		/// If it's found, use its view model's DeviceInErrorState property to determine what colors to apply
		/// </summary>
		void AttemptToFindAndColorActivationDashboardSubSectionView(View view)
		{
			// This is an exact type match, so a subclass of ActivationDashboardSubSectionView is
			// not colored here and has its children searched instead.
			if (view.GetType() == typeof(ActivationDashboardSubSectionView))
			{
				var subSectionView = view as ActivationDashboardSubSectionView;

				// A device in error gets a transparent red background with a red title; any other
				// device gets the green pair.
				if (subSectionView.ViewModel.DeviceInErrorState)
				{
					ThemeUtil.SetThemeBasedBackGroundColor(subSectionView.GetActivationSubSectionView, ColorResources.TransparentRedColor);
					ThemeUtil.SetThemeBasedTextColor(subSectionView.GetTitleLabel, ColorResources.RedColor);
				}
				else
				{
					ThemeUtil.SetThemeBasedBackGroundColor(subSectionView.GetActivationSubSectionView, ColorResources.TransparentGreenColor);
					ThemeUtil.SetThemeBasedTextColor(subSectionView.GetTitleLabel, ColorResources.GreenColor);
				}

				// Stops the descent once a match is colored, so its own children are never
				// searched.
				return;
			}

			// An exception while walking this view's children is swallowed, and any remaining
			// children at this level stay uncolored.
			try
			{
				foreach (var child in view.GetChildViews())
				{
					AttemptToFindAndColorActivationDashboardSubSectionView(child);
				}
			}
			catch
			{
				// do nothing
			}
		}

		void OnNavigateToActivityLandingPage()
		{
			// The intent comes from DashboardActivity, and starting it leaves this screen for the
			// dashboard.
			var intent = DashboardActivity.ReturnIntent(Context);
			
			StartActivity(intent);
		}
    }
}

/*
 * Fills a linear container with one section view per order-section view model, rebuilding it
 * whenever the base fragment's load-complete hook runs. FindViews must have located the container
 * first, and every step is null-guarded, so a missing container, view model or list leaves the
 * screen empty.
 */
using Android.OS;
using Android.Widget;
using Android.Views;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Fragments
{
    public class TrackingMultipleOrdersFragment : BaseFragment<TrackingMultipleOrdersViewModel>
    {
        /// <summary>
        /// Holds the dynamically created section views; it is looked up in FindViews.
        /// </summary>
        LinearLayout _ordersContainer;

        public static TrackingMultipleOrdersFragment NewInstance()
           => new TrackingMultipleOrdersFragment();

        protected override int SwipeRefreshLayoutResourceId => Resource.Id.swipeRefresh;
        protected override int FragmentLayout => Resource.Layout.fragment_tracking_multiple_orders;
        protected override bool DisplaysUpArrow => true;

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref _ordersContainer, Resource.Id.ordersContainer);
        }

        protected override void SetupLoadDataComplete()
        {
            base.SetupLoadDataComplete();

            SetupMultipleOrdersSectionViews();
        }

        void SetupMultipleOrdersSectionViews()
        {
            // Each load-complete run appends a fresh set of views, so the old ones are removed
            // first to avoid showing every section twice.
            _ordersContainer?.ClearSubViews();

            // Sections are added in list order; each new view gets its view model assigned at
            // construction.
            ViewModel?.MultipleOrdersSectionViewModels?.ForEach(vm =>
                _ordersContainer?.AddView(new MultipleOrdersSectionView(Context) { ViewModel = vm }));
        }
    }

}

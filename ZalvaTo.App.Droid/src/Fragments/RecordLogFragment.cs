/*
 * Android screen that shows a record log. It reads the line information, activity type and plan
 * type from its argument bundle and builds a RecordLogViewModel from them, so the fields
 * RetrieveArguments fills must be set before CreateViewModel runs. Bindings tie the tab layout and
 * the details view to the view model. The RecyclerView is filled whenever the view model passes a
 * datasource to OnDatasourceRefresh. A datasource for a different activity or plan type gets a new
 * adapter and a scroll to the top. Otherwise the current adapter is refreshed in place, and
 * accessibility focus later returns to the row that was last visible.
 */
using Android.OS;
using AndroidX.Core.Widget;
using AndroidX.RecyclerView.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Adapters;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.ViewHolders;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.Lib.Core.Datasources;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using System.Threading.Tasks;
using Unit = System.Reactive.Unit;

namespace ZalvaTo.App.Droid.Fragments
{
    public class RecordLogFragment : BaseFragment<RecordLogViewModel>
    {
        /// <summary>
        /// These three values come from the argument bundle and are passed straight to the view
        /// model factory.
        /// </summary>
        private RecordLogLineInformation _lineInformation;
        private RecordLogActivityType _activityType;
        private RecordLogPlanType _planType;

        private SelectableTabLayout _tabLayout;
        private RecyclerView _logsView;
        private LinearLayoutManager _logsViewLayoutManager; 
        private RecordLogLineDetailsView _recordLogDetailsView;
        private NestedScrollView _nestedScrollView;
              
        protected override int FragmentLayout => Resource.Layout.RecordLogFragment;
        protected override bool DisplaysUpArrow => true;

        protected override RecordLogViewModel CreateViewModel()
        {
            return RecordLogViewModel.NewInstance(_lineInformation, _activityType, _planType, true);
        }

        /// <summary>
        /// Bundle keys are the private field names taken through nameof, so they match the keys
        /// RetrieveArguments reads. Renaming a field changes both sides together. planType defaults
        /// to All.
        /// </summary>
        public static RecordLogFragment NewInstance(
            RecordLogLineInformation lineInformation,
            RecordLogActivityType activityType,
            RecordLogPlanType planType = RecordLogPlanType.All)
            =>
            new RecordLogFragment { Arguments = 
                new Bundle()
                .PutArg(nameof(_lineInformation), lineInformation)
                .PutArg(nameof(_activityType), activityType)
                .PutArg(nameof(_planType), planType) };

        protected override void RetrieveArguments()
        {
            base.RetrieveArguments();

            _lineInformation = Arguments.GetArg<RecordLogLineInformation>(nameof(_lineInformation));
            _activityType = Arguments.GetArg<RecordLogActivityType>(nameof(_activityType));
            _planType = Arguments.GetArg<RecordLogPlanType>(nameof(_planType));
        }

        protected override void FindViews(Android.Views.View view)
        {
            base.FindViews(view);

            view.FindView(ref _tabLayout, Resource.Id.tab_layout);
            view.FindView(ref _logsView, Resource.Id.record_log_line_items_view);
            view.FindView(ref _recordLogDetailsView, Resource.Id.record_log_line_details_view);
            view.FindView(ref _nestedScrollView, Resource.Id.record_log_scroll_view);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            // Segments and the selected index both reach the tab layout through converters.
            // SelectedSegment is bound both ways, so picking a tab writes
            // SelectedActivityTypeIndex back to the view model.
            this.OneWayBind(ViewModel, vm => vm.Segments, v => v._tabLayout, null, new RecordLogTabLayoutConverter(_tabLayout, Context));
            this.Bind(ViewModel, vm => vm.SelectedActivityTypeIndex, v => v._tabLayout.SelectedSegment);
            // The tabs are visible only when the view model reports more than one activity type.
            this.OneWayBind(ViewModel, vm => vm.HasMultipleActivityTypes, v => v._tabLayout.Visibility, null, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.SelectedActivityTypeIndex, v => v._tabLayout, null, new TabLayoutSelectedIndexConverter(_tabLayout, Context));
            this.OneWayBind(ViewModel, vm => vm.RecordLogDetailsViewModel, v => v._recordLogDetailsView.ViewModel);
        }

        protected override void SetupControls(Android.Views.View view)
        {
            base.SetupControls(view);

            // Kept in a field so SetupRecyclerView can read the last visible position before a
            // refresh.
            _logsViewLayoutManager = new LinearLayoutManager(Activity);

            _logsView.SetLayoutManager(_logsViewLayoutManager);
            // With nested scrolling off, the list scrolls as part of the enclosing
            // NestedScrollView, which is why a new adapter resets that view's scroll position.
            _logsView.NestedScrollingEnabled = false;

            // Assigned last, after the layout manager exists, because every later datasource
            // refresh calls SetupRecyclerView.
            ViewModel.OnDatasourceRefresh = SetupRecyclerView;
        }

        private void SetupRecyclerView(RecordLogDatasource datasource)
        {
            var adapter = _logsView.GetAdapter() as RecordLogAdapter;
            // For example, switching tabs changes datasource.ActivityType, so the old adapter no
            // longer matches and is replaced.
            var shouldCreateNewAdapter =
                adapter == null
                || adapter.CurrentActivityType != datasource.ActivityType
                || adapter.CurrentPlanType != datasource.PlanType;

            //If the datasource we're receiving is different than the one that setup this recyclerView, create a new Adapter
            if (shouldCreateNewAdapter)
            {
                _logsView.SetAdapter(new RecordLogAdapter(Context, datasource));

                _nestedScrollView.ScrollTo(0, 0);

                return;
            }

            // Read before the adapter is notified, while the old rows are still laid out. If there
            // is no layout manager, the value falls back to 0.
            var lastVisiblePositionBeforeDataSourceUpdated = _logsViewLayoutManager?.FindLastVisibleItemPosition() ?? 0;
            
            //We need to refresh the datasource so that if the text of the cell changes (for instance), it will be updated
            //Note - since this is an event-driven screen, this code will re-run whenever the RecordLogViewModel's
            //OnDataSourceRefresh event is raised
            adapter.OnDatasourceUpdated();

            // Waits 1500 ms on a thread-pool thread, so the refreshed rows have had time to lay out
            // before their view holders are looked up on the UI thread.
            Task.Run(async() =>
            {
                await Task.Delay(1500);

                // Positions of 0 or less are skipped, so focus is not restored for the first row
                // or when no row was visible.
                if(lastVisiblePositionBeforeDataSourceUpdated > 0)
                {
                    // Activity may be null if the fragment was detached during the delay; in that
                    // case nothing runs.
                    Activity?.RunOnUiThread(() =>
                    {
                        // The header holder is tried first and the detail cell second. A cast
                        // gives null when the holder at that position is of the other type or is
                        // not currently bound.
                        var itemViewHolder = _logsView?.FindViewHolderForAdapterPosition(lastVisiblePositionBeforeDataSourceUpdated) as RecordLogCellHeader;
                    
                        itemViewHolder?.CaptureAccessibilityFocus();

                        if(itemViewHolder == null)
                        {
                            var detailsCellViewHolder = _logsView?.FindViewHolderForAdapterPosition(lastVisiblePositionBeforeDataSourceUpdated) as RecordLogCell;

                            detailsCellViewHolder?.CaptureAccessibilityFocus();
                        }
                    });
                }                
            });
        }
    }
}

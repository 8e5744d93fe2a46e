/*
 * Shows the past data usage for one line by adding a LineUsageView for each usage view model to a
 * container. The line id is stored in the fragment arguments, read back in RetrieveArguments and
 * passed to the view model factory. The container is rebuilt once during SetupControls and again
 * each time the view model calls OnDataLoaded.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Fragments
{
    public class PastDataUsageFragment : BaseFragment<PastDataUsageViewModel>
    {
        private LinearLayout _pastDataUsagesContainer;

        private string _lineId;

        public static PastDataUsageFragment NewInstance(string lineId)
        {
            // The bundle key comes from nameof(_lineId), the same key RetrieveArguments reads, so
            // writing and reading stay matched.
            var bundle = new Bundle().PutArg(nameof(_lineId), lineId);
            return new PastDataUsageFragment { Arguments = bundle };
        }

        protected override int FragmentLayout => Resource.Layout.past_data_usage_fragment;

        protected override bool DisplaysUpArrow => true;

        /// <summary>
        /// This reads _lineId, so it passes null unless RetrieveArguments has already run.
        /// </summary>
        protected override PastDataUsageViewModel CreateViewModel() => PastDataUsageViewModel.NewInstance(_lineId);

        protected override void RetrieveArguments()
        {
            _lineId = Arguments.GetArg<string>(nameof(_lineId));
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _pastDataUsagesContainer, Resource.Id.past_data_usages_container);
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);
            OnDataLoaded();
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            ViewModel.OnDataLoaded = OnDataLoaded;
        }
        #region Callbacks

        private void OnDataLoaded()
        {
            // Clearing happens before the null check, so a null list leaves the container empty
            // instead of keeping old rows.
            _pastDataUsagesContainer.ClearSubViews();
            if (ViewModel.PastUsagesViewModels == null) return;
            
            foreach (var usageViewModel in ViewModel?.PastUsagesViewModels)
            {
                var usageView = new LineUsageView(Context) { ViewModel = usageViewModel };
                _pastDataUsagesContainer.AddView(usageView);
            }
        }

        #endregion
    }
}

/*
 * Base for the screen activities. OnCreate injects dependencies and inflates the layout. It
 * inserts a toolbar as the first child and installs it as the support action bar. It then calls
 * FindViews, RetrieveExtras and ConfigureFragments in that order, so subclasses read their extras
 * before they build fragments. Subclasses set GetScreenViewModel, and back presses report to that
 * view model. DisplayLoadingViews swaps the content container for a progress bar or an error view.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Activities
{
    /// <summary>
    /// Hosts a screen's fragments: sets the layout and toolbar, reads the extras, adds the
    /// fragments and shows the loading cover or error view over the content.
    /// </summary>
    public class BaseActivity : AppCompatActivity
    {
        /// <summary>
        /// Filled by DependencyContainer.Inject at the start of OnCreate.
        /// </summary>
        [AppInject]
        public IAnalyticsManager AnalyticsManager { get; set; }

        public Toolbar BaseSupportActionBar { get; private set; }

        /// <summary>
        /// Returns the view model of the fragment on screen; set in ConfigureFragments.
        /// </summary>
        protected Func<object> GetScreenViewModel { get; set; }

        /// <summary>
        /// Overrides here and below let a subclass hide the bar, drop its shadow, skip back
        /// tracking or use other layout and container ids.
        /// </summary>
        protected virtual bool DisplaySupportActionBar => true;

        protected virtual bool DisplaySupportActionBarElevation => true;

        protected virtual bool TracksBackPress => true;

        protected virtual int? CustomActivityLayout => null;

        protected virtual int ContentContainerId => Resource.Id.activity_container;

        protected virtual int LoadingContainerId => Resource.Id.loading_indicator_root_view;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // Runs before base.OnCreate, so injected properties are set before any later step or
            // restored fragment can read them.
            DependencyContainer.Inject(this);

            base.OnCreate(savedInstanceState);

            // A null CustomActivityLayout means the shared activity_base layout.
            var view = LayoutInflater.Inflate(CustomActivityLayout ?? Resource.Layout.activity_base, null);
            SetContentView(view);

            // The toolbar is added at index 0, above the other children, only when the inflated
            // root is a ViewGroup.
            BaseSupportActionBar = new Toolbar(this);
            (view as ViewGroup)?.AddView(BaseSupportActionBar, 0);
            SetSupportActionBar(BaseSupportActionBar);

            // SupportActionBar exists only after SetSupportActionBar above, so these checks must
            // follow it.
            if (!DisplaySupportActionBar)
                SupportActionBar.Hide();
            if (!DisplaySupportActionBarElevation)
                SupportActionBar.Elevation = 0;

            // The hook order matters: extras are read before ConfigureFragments uses them to build
            // fragments.
            FindViews(view);
            RetrieveExtras();
            ConfigureFragments();
        }

        public override void OnBackPressed()
        {
            // Nothing is tracked when GetScreenViewModel was never set or its result is not a
            // ScreenViewModel.
            if (TracksBackPress)
                (GetScreenViewModel?.Invoke() as ScreenViewModel)?.TrackBackNavigation();

            base.OnBackPressed();
        }

        protected virtual void FindViews(View view)
        {
        }

        /// <summary>
        /// Reads the intent extras; runs before ConfigureFragments.
        /// </summary>
        protected virtual void RetrieveExtras()
        {
        }

        protected virtual void ConfigureFragments()
        {
        }

        /// <summary>
        /// Returns null when the container is empty or holds a fragment of another type.
        /// </summary>
        protected T FindFragment<T>(int containerId) where T : AndroidX.Fragment.App.Fragment
        {
            return SupportFragmentManager.FindFragmentById(containerId) as T;
        }

        protected void AddFragment<TViewModel>(BaseFragment<TViewModel> fragment, int? containerId = null)
            where TViewModel : BaseViewModel
        {
            // Commit schedules the transaction rather than running it at once, so the fragment is
            // not attached when this returns.
            SupportFragmentManager.BeginTransaction()
                                  .Add(containerId ?? ContentContainerId, fragment)
                                  .Commit();
        }

        /// <summary>
        /// Shows the cover or the error view in the loading container and hides the content
        /// while either is shown.
        /// </summary>
        public void DisplayLoadingViews(bool displayCover, bool displayLoadingError, PageLoadErrorViewModel loadingErrorViewModel = null)
        {
            // Either container may be missing from a custom layout; each null is skipped on its
            // own.
            var loadingContainer = FindViewById<ViewGroup>(LoadingContainerId);
            var contentContainer = FindViewById(ContentContainerId);
            // Example: displayCover false and displayLoadingError true gives covered true, so the
            // error view shows and the content is hidden; both false shows the content again.
            var covered = displayCover || displayLoadingError;

            if (loadingContainer != null)
            {
                // Clearing first keeps repeated calls from stacking progress bars or error views.
                loadingContainer.RemoveAllViews();

                // When both flags are true the cover wins and the error view is not added.
                if (displayCover)
                    loadingContainer.AddView(new ProgressBar(this));
                else if (displayLoadingError)
                    loadingContainer.AddView(new PageLoadErrorView(this) { ViewModel = loadingErrorViewModel });

                loadingContainer.Visibility = covered ? ViewStates.Visible : ViewStates.Gone;
            }

            if (contentContainer != null)
                contentContainer.Visibility = covered ? ViewStates.Gone : ViewStates.Visible;
        }
    }
}

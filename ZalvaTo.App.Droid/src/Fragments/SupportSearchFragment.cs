/*
 * Drives the support search screen. Text typed into the SearchView goes to the ViewModel, which
 * hands back an article datasource through a callback. The fragment then rebuilds the results list
 * from it or shows a no-results view. The results layout is hidden from accessibility services
 * while no query exists. The up indicator leaves the screen, reports the abandoned query and
 * clears it.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Helpers;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using SearchView = AndroidX.AppCompat.Widget.SearchView;

namespace ZalvaTo.App.Droid.Fragments
{
    public class SupportSearchFragment : BaseFragment<SupportSearchViewModel>, SearchView.IOnQueryTextListener
    {
		SearchView _searchView;
		ImageView _upIndicator;
		LinearLayout _articlesList;
		ScrollView _searchLayout;
		SupportNoResultsView _noResultsView;
		/// <summary>
		/// Holds the handler that AddTapHandler returns; the same field is passed back into that
		/// call.
		/// </summary>
		EventHandler _backPressedHandler;
		View _bottomSearchBarDivider;
		ImageView _searchClearButton;

        public static SupportSearchFragment NewInstance()
        {
            return new SupportSearchFragment();
        }

        protected override int FragmentLayout => Resource.Layout.Fragment_Support_Search;
		protected override bool HasActionBar => false;

		protected override void FindViews(View view) {
			base.FindViews(view);

			view.FindView(ref _upIndicator, Resource.Id.Up);
			view.FindView(ref _searchView, Resource.Id.search_view);
			view.FindView(ref _articlesList, Resource.Id.articles_list);
			view.FindView(ref _searchClearButton, Resource.Id.search_clear_button);
			view.FindView(ref _searchLayout, Resource.Id.search_layout);
			view.FindView(ref _bottomSearchBarDivider, Resource.Id.bottom_search_bar_divider);
		}

		protected override void SetupControls(View view) {
			base.SetupControls(view);

			// Created in code rather than found in the layout, because it is only added to
			// _articlesList when a search finds nothing.
			_noResultsView = new SupportNoResultsView(Activity) {ViewModel = ViewModel.SupportNoResultsViewModel};

			_backPressedHandler = _upIndicator.AddTapHandler(delegate {
				Activity?.OnBackPressed();
				// Tracking runs before the query is cleared, so it reports the text the user had
				// typed.
				ViewModel.TrackSupportSearchStopped(ViewModel.SearchQuery);
				ViewModel.SearchQuery = string.Empty;
			}, _backPressedHandler);
			_searchView.SetOnQueryTextListener(this);
			_searchClearButton.Click += SearchClearButtonClicked;

			_bottomSearchBarDivider.SetThemeBasedBackGroundColor(ColorResources.BottomSearchDividerColor);
		}

		protected override void SetupActions() {
			base.SetupActions();

			// Registers the fragment's method as the ViewModel's datasource callback, so
			// rebuilding the list stays in the fragment.
			ViewModel.OnSupportArticleDatasourceUpdated = OnSupportArticleDatasourceUpdated;
		}

		protected override void SetupBindings() {
			base.SetupBindings();

			this.OneWayBind(ViewModel, vm => vm.SearchHint, v => v._searchView.QueryHint);
			
			this.OneWayBind(ViewModel, vm => vm.UpAccessibilityLabel, v => v._upIndicator.ContentDescription);

			this.OneWayBind(ViewModel, vm => vm.SupportNoResultsViewModel, v => v._noResultsView.ViewModel);
		}

		protected override void SetupAccessibility() {
			base.SetupAccessibility();

			_searchLayout.ImportantForAccessibility = ImportantForAccessibility.No;
		}

		void OnSupportArticleDatasourceUpdated(Lib.Core.Datasources.SupportArticleDatasource datasource) {
			_articlesList.ClearSubViews();

			// With articles (e.g. 3), the list is built and the count 3 is announced through
			// Support_Results. With none but a query, the no-results view is shown and announced.
			// With none and no query, the list stays empty and silent.
			if (datasource.SupportArticleViewModels.Count > 0) {
				_articlesList.BuildArticleList(Activity, datasource.SupportArticleViewModels, this, this);
				AccessibilityUtil.Announce(Context, string.Format(LocalizedStrings.Support_Results, datasource.SupportArticleViewModels.Count));
			} else if (ViewModel.HasSearchQuery) {
				_articlesList.AddView(_noResultsView);
				AccessibilityUtil.Announce(Context, LocalizedStrings.Support_NoResults);
			}
		}

		void SearchClearButtonClicked(object sender, EventArgs e) {
			// The new empty text reaches OnQueryTextChange, so ViewModel.SearchQuery is emptied as
			// well.
			_searchView.SetQuery(string.Empty, true);
			_searchLayout.ImportantForAccessibility = ImportantForAccessibility.No;
		}

		#region SearchView.IOnQueryTextListener

		public bool OnQueryTextChange(string newText) {
			ViewModel.SearchQuery = newText;
			// The results stay reachable by accessibility services only while the ViewModel
			// reports a query.
			_searchLayout.ImportantForAccessibility = ViewModel.HasSearchQuery ? ImportantForAccessibility.Yes : ImportantForAccessibility.No;
			// Returning true tells the SearchView the change is handled, so it takes no default
			// action.
			return true;
		}

		public bool OnQueryTextSubmit(string query) {
			DismissKeyboard();
			// Only the keyboard is dismissed on submit; the search already follows each text
			// change.
			return true;
		}

		#endregion
	}
}

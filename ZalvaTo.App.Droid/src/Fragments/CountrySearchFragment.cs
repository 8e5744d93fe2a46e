/*
 * Lets the user search countries by name and opens international rates for a chosen country. Each
 * text change in the SearchView is pushed into ViewModel.SearchQuery. The view model answers
 * through OnSearchCompleted with a message and the matching country cells, and the fragment
 * rebuilds the result list from them. A selection comes back through OnCountrySelected with a
 * country id, which starts InternationalRatesActivity. The fragment has no action bar and uses its
 * own up indicator for back navigation.
 */
using System;
using AndroidX.AppCompat.Widget;
using Android.App;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using System.Collections.Generic;
using System.Linq;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ZalvaTo.App.Droid.Activities;
using Android.Content;
using ZalvaTo.App.Droid.Helpers;
using SearchView = AndroidX.AppCompat.Widget.SearchView;

namespace ZalvaTo.App.Droid.Fragments
{
    public class CountrySearchFragment : BaseFragment<CountrySearchViewModel>, SearchView.IOnQueryTextListener
    {
        private SearchView _searchView;
        private ImageView _upIndicator;
        private LinearLayout _countriesList;
        private ScrollView _searchLayout;
        private EventHandler _backPressedHandler;
        private ImageView _searchClearButton;
        private BodyTextView _countriesResultLabel;

        private View _bottomSearchBarDivider;

        public static CountrySearchFragment NewInstance()
        {
            return new CountrySearchFragment();
        }

        protected override int FragmentLayout => Resource.Layout.fragment_country_search;
        protected override bool HasActionBar => false;

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _upIndicator, Resource.Id.countrySearchUpIndicator);
            view.FindView(ref _searchView, Resource.Id.countriesSearchView);
            view.FindView(ref _countriesList, Resource.Id.countriesList);
            view.FindView(ref _searchClearButton, Resource.Id.searchClearButton);
            view.FindView(ref _searchLayout, Resource.Id.searchLayout);
            view.FindView(ref _countriesResultLabel, Resource.Id.countriesResultLabel);
            view.FindView(ref _bottomSearchBarDivider, Resource.Id.bottomSearchBarDivider);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.SearchHint, v => v._searchView.QueryHint);
            this.OneWayBind(ViewModel, vm => vm.UpAccessibilityLabel, v => v._upIndicator.ContentDescription);
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);

            // The stored handler is passed back to AddTapHandler and replaced with the one it
            // returns. The null check makes a tap do nothing once the fragment has no activity.
            _backPressedHandler = _upIndicator.AddTapHandler(() => Activity?.OnBackPressed(), _backPressedHandler);
            _searchView.SetOnQueryTextListener(this);
            _searchClearButton.Click += SearchClearButtonClicked;
            _bottomSearchBarDivider.SetThemeBasedBackGroundColor(ColorResources.BottomSearchDividerColor);
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            ViewModel.OnSearchCompleted = OnCountriesListUpdated;

            ViewModel.OnCountrySelected = OnCountrySelected;
        }

        private void OnCountrySelected(string countryId)
        {
            var intent = InternationalRatesActivity.NewIntent(Context, countryId);
            Context.StartActivity(intent);
        }

        private void OnCountriesListUpdated(string message, IList<CountryCellViewModel> countries)
        {
            // Clearing removes the old label and rows, and the label is re-added as the first
            // child each time. For example, a search with no matches leaves only the label with
            // its message, because rows are built only when Count is above zero.
            _countriesList.ClearSubViews();

            _countriesResultLabel.Text = message;
            _countriesList.AddView(_countriesResultLabel);

            if (countries.Count > 0)
            {
                _countriesList.BuildCountriesList(Activity, countries.ToList());
            }
            // The same message is announced to accessibility services, so the result is reported
            // as well as shown.
            AccessibilityUtil.Announce(Context, message);
        }

        private void SearchClearButtonClicked(object sender, EventArgs e)
        {
            // Setting an empty query fires OnQueryTextChange with an empty string, which clears
            // ViewModel.SearchQuery as well as the text field.
            _searchView.SetQuery(string.Empty, true);
        }

        #region SearchView.IOnQueryTextListener

        public bool OnQueryTextChange(string newText)
        {
            ViewModel.SearchQuery = newText;
            return true;
        }

        public bool OnQueryTextSubmit(string query)
        {
            // Returning true marks the submit as handled, so the SearchView performs no default
            // search action. Submitting only hides the keyboard, because results already follow
            // each text change.
            DismissKeyboard();
            return true;
        }

        #endregion SearchView.IOnQueryTextListener
    }
}

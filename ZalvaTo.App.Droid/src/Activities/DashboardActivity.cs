/*
 * Hosts the app's root screen: a bottom navigation bar built from
 * NavConfigManager.PrimaryNavElements, with the selected tab's fragment swapped into the content
 * container. Each menu item's id is its index in that list. The same index looks up the element on
 * selection, restores the tab after recreation through the saved-state bundle, and selects a tab
 * from a deep link. Selecting a tab replaces the fragment, sets the toolbar title, points
 * GetScreenViewModel at the fragment's view model for the known fragment types, redraws active and
 * inactive icons with accessibility descriptions, and tracks an analytics event. Failures while
 * showing a fragment are tracked as an application-error event instead of being thrown.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.Core.View;
using Google.Android.Material.BottomNavigation;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Factories.Interfaces;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.App.Droid.Helpers;
using static ZalvaTo.App.Droid.Injection.Presenter;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.Attributes;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Presenter;
using ZalvaTo.Lib.Core.Presenter.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using TCAnalytics = ZalvaTo.Lib.Core.Resources.AnalyticsConstants;

namespace ZalvaTo.App.Droid.Activities
{
    /// <summary>
    /// SingleTop means a launch while a dashboard is already on top reuses that instance instead of
    /// stacking a second one.
    /// </summary>
    [Android.App.ActivityAttribute(
        Label = "",
        LaunchMode = Android.Content.PM.LaunchMode.SingleTop,
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    [PresentationIdentifier(NavItemType.Root)]
    public class DashboardActivity : BaseActivity, IHandleSubElement
    {
        #region ActivityFeatures
        /// <summary>
        /// Index of the selected tab, which is also its menu item id and its position in
        /// PrimaryNavElements; it starts at 0, the first tab, and survives recreation through the
        /// saved-state bundle.
        /// </summary>
        private int _currentlySelectedInt;
        private View _bottomNavDivider;
        private BottomNavigationView _bottomNavigationView;

        public static Intent NewIntent(Context context)
        {
            Intent intent = new Intent(context, typeof(DashboardActivity));
            return intent;
        }

        /// <summary>
        /// ClearTop removes any activities stacked above an existing dashboard; together with
        /// SingleTop launch mode, that instance is brought back rather than a new one created.
        /// </summary>
        public static Intent ReturnIntent(Context context)
        {
            Intent intent = new Intent(context, typeof(DashboardActivity));
            intent.SetFlags(ActivityFlags.ClearTop);
            return intent;
        }
        #endregion

        #region Injected Fields
        /// <summary>
        /// Both injected properties are read during OnCreate through SetupNavigationView, so they
        /// must be injected before it runs.
        /// </summary>
        [AppInject]
        public INavConfigManager NavConfigManager { get; set; }

        [AppInject]
        public IScreenFactory ScreenFactory { get; set; }
        #endregion

        #region IBasePresenterView Implementation
        protected override int? CustomActivityLayout => Resource.Layout.activity_dashboard;

        /// <summary>
        /// This is the same container id that DisplayFragment uses as the target of its fragment
        /// replacement.
        /// </summary>
        protected override int ContentContainerId => Resource.Id.dashboard_activity_content_container;

        protected override int LoadingContainerId => Resource.Id.loading_indicator_root_view;
        #endregion

        #region Android Lifecycle
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // On a first launch there is no bundle and the index stays 0; after recreation it is
            // read back under the same key that OnSaveInstanceState writes.
            if (savedInstanceState != null)
            {
                _currentlySelectedInt = savedInstanceState.GetArg<int>("_currentlySelectedInt");
            }

            // Needs _bottomNavigationView and _bottomNavDivider, which are assigned only in
            // FindViews, to be set by this point.
            SetupNavigationView();
        }

        protected override void OnSaveInstanceState(Bundle outState)
        {
            base.OnSaveInstanceState(outState);

            outState.PutArg("_currentlySelectedInt", _currentlySelectedInt);
        }
        #endregion

        #region BasePresenterView Implementation
        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _bottomNavDivider, Resource.Id.primary_nav_divider);
            view.FindView(ref _bottomNavigationView, Resource.Id.primary_navigation);
        }
        #endregion

        #region IHandleSubElement Implementation
        /// <summary>
        /// A deep link builds its path on a new instance, so the tab is selected on the dashboard
        /// that is showing; a destination that is no tab leaves it as it is.
        /// </summary>
        public void HandleSubElement(EmbeddedNavConfigDTO navConfig, EmbeddedNavElement destination)
        {
            // Acts on the tracked current activity rather than on this instance, so nothing
            // happens unless that activity is a dashboard.
            if (Injection.Presenter.ActivityTracker.CurrentActivity is DashboardActivity dashboard)
            {
                var index = dashboard.NavConfigManager.PrimaryNavElements.FindIndex(element => element.ItemType == destination.ItemType);

                if (index >= 0)
                {
                    // The list index can be used as an item id because SetupNavigationView gave
                    // each menu item its list index as id.
                    dashboard._bottomNavigationView.SelectedItemId = index;
                }
            }
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Adds one menu item per primary nav element in list order, with id i, so the element at
        /// position 2 becomes item id 2. The selection handler is attached only after the items
        /// exist, and then the fragment and icons are drawn for the restored or default index.
        /// </summary>
        private void SetupNavigationView()
        {
            var navigationItems = NavConfigManager.PrimaryNavElements;

            _bottomNavDivider.SetThemeBasedBackGroundColor(ColorResources.BottomNavDividerColor);

            for (var i = 0; i < navigationItems.Count; i++)
            {
                var navItem = navigationItems[i];

                _bottomNavigationView.Menu.Add(0, i, 0, navItem.DisplayName);

                _bottomNavigationView.SetThemeBasedBackGroundColor(ColorResources.BackgroundSectionColor);
            }

            _bottomNavigationView.NavigationItemSelected += NavigationItemSelected;

            // Passing false skips the already-selected early return in DisplayFragment. The
            // fragment is then created even when the bar already reports this index as selected,
            // as it does for the first item on a fresh start.
            DisplayFragment(_currentlySelectedInt, false);

            HandleSelectedIcon(_currentlySelectedInt);
        }

        private void NavigationItemSelected(object sender, BottomNavigationView.NavigationItemSelectedEventArgs args)
        {
            // The item id doubles as the index into PrimaryNavElements, so one number drives the
            // fragment, the icons and the analytics lookup.
            _currentlySelectedInt = args.Item.ItemId;

            DisplayFragment(_currentlySelectedInt);

            HandleSelectedIcon(_currentlySelectedInt);

            var navElement = NavConfigManager.PrimaryNavElements[_currentlySelectedInt];
            // Tracks the element's own event id and values; when AnalyticsManager is null nothing
            // is tracked.
            AnalyticsManager?.Track(navElement.SelectActionTrackingEventCaseID, navElement.SelectActionTrackingEventValues);
        }

        /// <summary>
        /// Shows the fragment for PrimaryNavElements[index] and updates the title,
        /// GetScreenViewModel and accessibility focus. When validateSelectedIndex is true and the
        /// bar already reports index as selected, it returns without doing anything. Any exception,
        /// such as an index outside the list, is caught and tracked as ApplicationError.
        /// </summary>
        private void DisplayFragment(int index, bool validateSelectedIndex = true)
        {
            try
            {
                if (validateSelectedIndex && _bottomNavigationView.SelectedItemId == index)
                {
                    return;
                }

                var navElement = NavConfigManager.PrimaryNavElements[index];

                SupportActionBar.Title = navElement.DisplayName;

                var fragment = ScreenFactory.CreateFragment(navElement);

                // If the factory returns null, the current fragment stays in place, although the
                // title above has already changed.
                if (fragment != null)
                {
                    SupportFragmentManager.BeginTransaction()
                                          .Replace(Resource.Id.dashboard_activity_content_container, fragment)
                                          .Commit();
                }

                // Only the Billing, Support and Settings tabs move accessibility focus to the
                // toolbar title. For a fragment of any other type, or null, GetScreenViewModel
                // keeps whatever it was set to before.
                var accessFragmentTitle = false;

                if(fragment is AccountActivityFragment)
                {
                    // The lambda captures this fragment, so later calls return the view model of
                    // the fragment being shown now.
                    GetScreenViewModel = () => (fragment as AccountActivityFragment)?.ViewModel;
                }
                else if (fragment is BillingFragment)
                {
                    GetScreenViewModel = () => (fragment as BillingFragment)?.ViewModel;
                    accessFragmentTitle = true;
                }
                else if(fragment is SupportFragment)
                {
                    GetScreenViewModel = () => (fragment as SupportFragment)?.ViewModel;
                    accessFragmentTitle = true;
                }
                else if (fragment is SettingsFragment)
                {
                    GetScreenViewModel = () => (fragment as SettingsFragment)?.ViewModel;
                    accessFragmentTitle = true;
                }

                // Uses the first TextView child of the action bar as the title; if there is none,
                // it stays null and is passed to Focus as it is.
                TextView toolBarTitle = null;

                for (var i = 0; i < BaseSupportActionBar.ChildCount; ++i)
                {
                    var view = BaseSupportActionBar.GetChildAt(i);

                    if (view is TextView)
                    {
                        toolBarTitle = (TextView)view;
                        break;
                    }
                }

                if (accessFragmentTitle)
                {
                    AccessibilityUtil.Focus(toolBarTitle, true, 2000);
                }
            }
            catch (Exception ex)
            {
                var appErrorMessage = $"AlertView Exception Message: {ex?.Message}";
                // A message longer than 1000 characters is cut to its first 999, so a
                // 1500-character message becomes 999 characters, while one of exactly 1000 is kept
                // whole.
                var appErrorMessageParam = appErrorMessage.Length <= 1000 ? appErrorMessage : appErrorMessage.Substring(0, 999);
                var appClientErrorCode = $"DashboardActivity Exception Type: {ex.GetType().Name}";
                var analyticsData = new Dictionary<string, object>
                {
                    { TCAnalytics.Variables.Common.AppErrorMessage, appErrorMessageParam },
                    { TCAnalytics.Variables.Common.AppClientErrorCode, appClientErrorCode }
                };
                AnalyticsManager?.Track(TCAnalytics.EventNames.CommonActions.ApplicationError, analyticsData);
            }
        }

        /// <summary>
        /// Redraws every tab: the selected one gets its ActiveIconName drawable and the
        /// selected-tab accessibility format, and the others get the inactive icon and the plain
        /// format. Returns early if the bar's first child is not a BottomNavigationMenuView.
        /// </summary>
        private void HandleSelectedIcon(int selectedIndex)
        {
            if (!(_bottomNavigationView.GetChildAt(0) is BottomNavigationMenuView menuView))
            {
                return;
            }

            var menu = _bottomNavigationView.Menu;
            var selectedItem = menu.GetItem(selectedIndex);

            for (var i = 0; i < menu.Size(); i++)
            {
                var isSelected = (i == selectedIndex);
                var menuItem = menu.GetItem(i);
                // Assumes that menu items and PrimaryNavElements line up one to one by position,
                // as SetupNavigationView built them.
                var navItem = NavConfigManager.PrimaryNavElements[i];
                var iconName = isSelected == true ? navItem.ActiveIconName : navItem.InactiveIconName;

                // Icon names are resolved at run time as drawable resources of this package.
                menuItem.SetIcon(Resources.GetIdentifier(iconName, "drawable", PackageName));
                // The position is 1-based: with four tabs and the third selected, the format
                // receives the display name, 3 and 4.
                MenuItemCompat.SetContentDescription(menuItem, isSelected == true ? string.Format(LocalizedStrings.Accessibility_SelectedTabFormat, navItem.DisplayName, i + 1, menu.Size()) : string.Format(LocalizedStrings.Accessibility_TabFormat, navItem.DisplayName, i + 1, menu.Size()));
            }

            // The menu view is refreshed once all icons have changed, and the selected item is
            // checked last so the highlight matches selectedIndex.
            menuView.UpdateMenuView();

            selectedItem.SetChecked(true);
        }
        #endregion
    }
}

/*
 * Serves as the base for modal screens whose view model supports save and close validation. The up
 * arrow shows a close icon, and a menu supplies a save item. Choosing either runs the matching
 * asynchronous validation, then sets the activity result and, when the screen is dismissable,
 * finishes it. The save item's enabled state is kept in a field so it survives menu
 * re-preparation. When the menu is created, the action bar title is marked as an accessibility
 * heading.
 */
namespace ZalvaTo.App.Droid.Fragments
{
    using Android.App;
    using Android.Views;
    using ZalvaTo.App.Droid.Extensions;
    using ZalvaTo.Lib.Core.Container;
    using ZalvaTo.Lib.Core.ViewModels.Common;
    using ZalvaTo.Lib.Core.ViewModels.Interfaces;
    using static ZalvaTo.App.Droid.Utils.AccessibilityUtil;
    using ZalvaTo.App.Droid.AccessibilityDelegates;
    using ZalvaTo.App.Droid.Utils;
    using ZalvaTo.Lib.Core.Resources;
    using ZalvaTo.App.Droid.Managers.Interfaces;

    public abstract class ModalFragment<TViewModel> : BaseFragment<TViewModel>
        where TViewModel : ScreenViewModel, IModalViewModel
    {
        /// <summary>
        /// Icon alpha on the 0–255 scale: fully opaque when enabled, and 51, about a fifth, when
        /// disabled.
        /// </summary>
        private static readonly int _enabledButtonAlpha = 255;
        private static readonly int _disabledButtonAlpha = 51;

        public IMenuItem _saveMenuButton;
        private IApplicationManager _applicationManager;
        /// <summary>
        /// Holds the last value passed to SaveButtonEnabled and is reapplied whenever the menu is
        /// prepared, since the menu item may not exist yet when the state is first set.
        /// </summary>
        private bool _isSaveEnabled;

        protected override int UpArrowResource => ThemeUtil.GetCloseButtonDrawableResource;

        /// <summary>
        /// Subclasses return false to keep the screen open after a successful save or close; the
        /// activity result is still set.
        /// </summary>
        protected virtual bool IsScreenDismissable => true;

        public override void OnResume()
        {
            base.OnResume();

            // Speaks the title on every resume, not only on first display.
            Announce(Context, Title);
        }

        public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            base.OnCreateOptionsMenu(menu, inflater);

            inflater.Inflate(ThemeUtil.ModalMenuResource, menu);

            AttemptSetTitleAccessibilityHeading();
        }

        public override void OnPrepareOptionsMenu(IMenu menu)
        {
            SetupSaveButtonInitialState(menu, _isSaveEnabled);
            base.OnPrepareOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Every item other than Home is treated as the save action.
            if (item.ItemId != global::Android.Resource.Id.Home)
            {
                ViewModel.TrackSaveSelected();

                ViewModel.SaveValidate().ContinueWith(task =>
                {
                    // Only a true validation result sets Result.Ok; on false the screen stays open
                    // and no result is set.
                    if (task.Result)
                    {
                        Activity?.SetResult(Result.Ok);

                        if (IsScreenDismissable)
                        {
                            Activity?.Finish();

                            ViewModel.TrackModalDismissed();
                        }
                    }
                });
            }
            else
            {
                 ViewModel.TrackCloseSelected();

                ViewModel.CloseValidate().ContinueWith(task =>
                {
                    if (task.Result)
                    {
                        Activity?.SetResult(Result.Canceled);

                        if (IsScreenDismissable)
                        {
                            Activity?.Finish();

                            ViewModel.TrackModalDismissed();
                        }
                    }
                });
            }

            // Returns true for every item, so each selection is reported as handled here.
            return true;
        }

        private void AttemptSetTitleAccessibilityHeading()
        {
            // The action bar is looked up by its resource name within the activity's package; if
            // no such view exists, nothing is changed.
            var actionBarId = Resources.GetIdentifier("action_bar", "id", Activity.PackageName);
            var actionBarView = Activity.Window.DecorView.FindViewById(actionBarId);

            if (actionBarView == null)
            {
                return;
            }

            var actionBarViews = actionBarView.GetChildViews();

            foreach (var view in actionBarViews)
            {
                // Uses exact type comparison, so subclasses of these widgets are not matched.
                if (view.GetType() == typeof(AndroidX.AppCompat.Widget.AppCompatTextView))
                {
                    view.SetAccessibilityDelegate(new HeadingAccessibilityDelegate());
                }

                if (view.GetType() == typeof(AndroidX.AppCompat.Widget.AppCompatImageButton))
                {
                    view.ContentDescription = LocalizedStrings.Accessibility_Cancel;
                }
            }
        }

        /// <summary>
        /// Can be called before the menu exists: the null-conditional calls then do nothing, and
        /// OnPrepareOptionsMenu applies the stored flag later.
        /// </summary>
        public void SaveButtonEnabled(bool saveEnabled)
        {
            _isSaveEnabled = saveEnabled;
             if (saveEnabled)
            {
                _saveMenuButton?.SetEnabled(true);
                _saveMenuButton?.Icon.SetAlpha(_enabledButtonAlpha);
            }
            else
            {
                _saveMenuButton?.SetEnabled(false);
                _saveMenuButton?.Icon.SetAlpha(_disabledButtonAlpha);
            }
        }

        protected void SetupSaveButtonInitialState(IMenu menu, bool isEnabled = false)
        {
            // The dark-mode flag selects which of two menu item ids holds the save button; without
            // an application manager, the light id is used.
            _applicationManager = DependencyContainer.Get<IApplicationManager>(null);
            var isDark = _applicationManager?.IsDarkModeTurnedOn ?? false;
             var menuItemId = isDark ? Resource.Id.sma_close_dark : Resource.Id.sma_close_light;
            _saveMenuButton = menu?.FindItem(menuItemId);

             // Visibility follows HasRightCTA, independently of the enabled state applied next.
             _saveMenuButton?.SetVisible(ViewModel.HasRightCTA);

             SaveButtonEnabled(isEnabled);
        }
    }
}

/*
 * Shows a screen whose title, description text and two drop-down views are filled one way from a
 * DataNotificationsPreferencesViewModel. Views are looked up from the layout in FindViews,
 * bindings then push view model values into them, and the data drop-down is shown only while the
 * view model reports it has one. Save-button state is left to the view model through a callback
 * that the fragment hands it.
 */
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Views;

using Android.OS;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.Lifecycle;
using ReactiveUI;

namespace ZalvaTo.App.Droid.Fragments
{
    public class DataNotificationsPreferencesFragment : ModalFragment<DataNotificationsPreferencesViewModel>
    {
        protected override bool DisplaysUpArrow { get { return true; } }
        protected override int FragmentLayout { get { return Resource.Layout.fragment_dataNotificationsPreferences; } }

        #region Views

        private BodyTextView _description;
        private ContactMethodsDropDownView _contactMethodsDropDownView;
        private DataNotificationsDropDownView _dataNotificationsDropDownView;

        #endregion

        #region New Instance

        public static DataNotificationsPreferencesFragment NewInstance() {
            return new DataNotificationsPreferencesFragment();
        }

        #endregion

        #region Lifecycle

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            // Each lookup writes the found view into its field by reference, and the bindings
            // below set properties on these fields, so they need the views found here.
            view.FindView(ref _description, Resource.Id.label_description);
            view.FindView(ref _contactMethodsDropDownView, Resource.Id.view_contactMethodsDropDown);
            view.FindView(ref _dataNotificationsDropDownView, Resource.Id.view_dataNotificationsDropDown);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.ScreenTitle, v => v.Title);
            this.OneWayBind(ViewModel, vm => vm.DescriptionText, v => v._description.Text);
            this.OneWayBind(ViewModel, vm => vm.ContactMethodsDropDownViewModel, v => v._contactMethodsDropDownView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.DataOptionsDropDownViewModel, v => v._dataNotificationsDropDownView.ViewModel);
            // The boolean is turned into an Android Visibility value by IsVisibleConverter; the
            // null argument leaves out any conversion hint.
            this.OneWayBind(ViewModel, vm => vm.HasDataOptionsDropDown, v => v._dataNotificationsDropDownView.Visibility,
                            null, new IsVisibleConverter());
        }

        protected override void SetupActions()
        {
            base.SetupActions();
            // The base class's SaveButtonEnabled becomes the view model's OnSaveEnabledUpdated
            // callback, so the view model decides when it is invoked.
            ViewModel.OnSaveEnabledUpdated = SaveButtonEnabled;
        }

        #endregion
    }
}

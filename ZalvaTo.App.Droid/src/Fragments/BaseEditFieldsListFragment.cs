/*
 * Builds an edit screen with one ValidatableTextFieldView for each entry in the view model's
 * TextFieldViewModels, stacked in a container in list order. The view model drives the screen
 * through three callbacks wired in SetupActions: save enabled, save disabled and failed
 * validation. The save state is kept in _saveEnabled so that OnPrepareOptionsMenu can apply it to
 * the save item, which is picked by dark mode. Failed validation treats the reported indices as
 * child positions in the container, so list order and view order must match.
 */
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Views;
using Android.Widget;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Managers.Interfaces;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.App.Droid.Fragments
{
    public class BaseEditFieldsListFragment<TViewModel> : ModalFragment<TViewModel>
        where TViewModel : BaseEditFieldsListViewModel
    {
        #region Constants

        /// <summary>
        /// Icon alpha on the 0–255 scale: fully opaque when Save is enabled, and 51 (about one
        /// fifth) when it is disabled.
        /// </summary>
        const int Enabled = 255;
        const int Disabled = 51;
        
        #endregion

        #region Privates

        IMenuItem _saveMenuButton;
        bool _saveEnabled;
        IApplicationManager _applicationManager;

        LinearLayout textfieldsContainer;
        
        #endregion

        #region Public Variables
        
        protected EditFieldOptions EditOptions;
        
        #endregion

        #region Arguments

        protected override void RetrieveArguments()
        {
            EditOptions = Arguments.GetArg<EditFieldOptions>(nameof(EditOptions));
        }

        #endregion

        #region Lifecycle

        public override void OnResume()
        {
            base.OnResume();
            AccessibilityUtil.Announce(Context, Title);
        }

        public override void OnPrepareOptionsMenu(IMenu menu)
        {
            // If the manager is null, dark mode counts as off and the light save item is looked
            // up.
            _applicationManager = DependencyContainer.Get<IApplicationManager>();

            var isDarkMode = _applicationManager?.IsDarkModeTurnedOn ?? false;

            var id = isDarkMode ? Resource.Id.menu_save_dark : Resource.Id.menu_save;
            
            _saveMenuButton = menu?.FindItem(id);
            
            // Every menu preparation sets Save again from what the view model last reported.
            if (_saveEnabled)
            {
                OnSaveEnabled();
            }
            else
            {
                OnSaveDisabled();
            }

            base.OnPrepareOptionsMenu(menu);
        }

        #endregion

        #region Overrides

        protected override int FragmentLayout => Resource.Layout.fragment_edit_field;

        protected override bool DisplaysUpArrow => true;
        
        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref textfieldsContainer, Resource.Id.textfields_container);
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);
            
            // Clearing first keeps a repeated setup from adding a second copy of each field.
            textfieldsContainer.ClearSubViews();

            for (int i = 0; i < ViewModel.TextFieldViewModels.Count; i++)
            {
                var viewModel = ViewModel.TextFieldViewModels[i];
                
                var textField = new ValidatableTextFieldView(Context)
                {
                    ViewModel = viewModel,
                };

                // Only the first field gets numeric input and 48 pixels of bottom padding, which
                // sets it apart from the rest.
                if (i == 0)
                {
                    textField.TextInputWrapper.EditText.InputType = Android.Text.InputTypes.ClassNumber;
                    textField.SetPadding(0, 0, 0, 48);
                }

                textfieldsContainer.AddView(textField);
            }
        }
        
        protected override void SetupActions()
        {
            base.SetupActions();
            
            ViewModel.OnFailedValidation = OnFailedValidation;
            // These are plain assignments, so they replace any handlers set earlier rather than
            // adding to them.
            ViewModel.OnSaveEnabled = OnSaveEnabled;
            ViewModel.OnSaveDisabled = OnSaveDisabled;
        }

        void OnFailedValidation(List<int> index)
        {
            // Only the first reported index is used. For indices [2, 0], only the child at
            // position 2 gets the announcement and focus. That position matches the list position
            // because SetupControls adds the fields in order into an emptied container.
            var errorTextField = textfieldsContainer.GetChildAt(index.First()) as ValidatableTextFieldView;
            errorTextField.AnnounceErrorForPopulatedText();
            errorTextField.TextInputWrapper.EditText.Focus(true, 1500);
        }

        void OnSaveEnabled()
        {
            // Null until the options menu is prepared; the state is kept for that preparation.
            _saveEnabled = true;
            _saveMenuButton?.SetEnabled(true);
            _saveMenuButton?.Icon.SetAlpha(Enabled);
        }

        void OnSaveDisabled()
        {
            _saveEnabled = false;
            _saveMenuButton?.SetEnabled(false);
            _saveMenuButton?.Icon.SetAlpha(Disabled);
        }
        #endregion
    }
}

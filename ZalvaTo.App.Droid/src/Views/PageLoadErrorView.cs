/*
 * Shows an error panel for a page that failed to load, filled from a view model that supplies the
 * image, title, message, retry text and a maintenance flag. That single flag switches between two
 * states: a plain load-error message with a retry button, or a rich-text maintenance message. When
 * the view model reports a URL, tapping the maintenance message calls its OnLinkPressed. The view
 * model also receives a callback that puts a given error message on the clipboard.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.ViewModels.Views;
using System.Reactive.Disposables;
using ZalvaTo.App.Droid.Components.Buttons;
using ZalvaTo.App.Droid.Helpers;

namespace ZalvaTo.App.Droid.Views
{
    public class PageLoadErrorView : BaseLinearLayout<PageLoadErrorViewModel>
    {
        ImageView _errorImageView;
        Title1TextView _titleText;
        Caption1TextView _loadErrorMessageTextView;
        Caption1TextView _maintenanceErrorMessageTextView;
        SMAPrimaryButton _tryAgainButton;

        public PageLoadErrorView(Context context) : this(context, null) 
        {
        }

        public PageLoadErrorView(Context context, IAttributeSet attrs) : base(context, attrs) 
        {
            // Passing this as the root attaches the inflated layout's children to this view.
            LayoutInflater.From(context).Inflate(Resource.Layout.page_load_error_layout, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _errorImageView, Resource.Id.errorImageView);
            view.FindView(ref _titleText, Resource.Id.titleText);
            view.FindView(ref _loadErrorMessageTextView, Resource.Id.loadErrorMessageTextView);
            view.FindView(ref _maintenanceErrorMessageTextView, Resource.Id.maintenanceErrorMessageTextView);
            view.FindView(ref _tryAgainButton, Resource.Id.tryAgainButton);
         
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            // With no view model, nothing is bound and the views keep their layout defaults.
            if (ViewModel is null) { return; }

            this.OneWayBind(ViewModel, vm => vm.ImageName, v => v._errorImageView, Context, new StringToImageConverter(_errorImageView, false));
            this.OneWayBind(ViewModel, vm => vm.TitleText, v => v._titleText.Text, null);
            // IsUnderMaintenance feeds three bindings. IsGoneConverter goes on the load-error
            // message and the retry button, and IsVisibleConverter goes on the maintenance
            // message, so one flag swaps between the two states.
            this.OneWayBind(ViewModel, vm => vm.IsUnderMaintenance, v => v._loadErrorMessageTextView.Visibility, null, new IsGoneConverter());
            this.OneWayBind(ViewModel, vm => vm.MessageText, v => v._loadErrorMessageTextView.Text, null);
            this.OneWayBind(ViewModel, vm => vm.IsUnderMaintenance, v => v._maintenanceErrorMessageTextView.Visibility, null, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.TryAgainText, v => v._tryAgainButton.Text, null);
            this.OneWayBind(ViewModel, vm => vm.IsUnderMaintenance, v => v._tryAgainButton.Visibility, null, new IsGoneConverter());
            // The command binding is disposed together with the view model's LocalDisposables.
            this.BindCommand(ViewModel, vm => vm.TryAgainCommand, v => v._tryAgainButton).DisposeWith(ViewModel?.LocalDisposables);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // The maintenance text is set by this one call rather than by a binding, so it is not
            // refreshed by later changes.
            SetMaintenanceErrorText();
        }

        protected override void StyleControls()
        {
            base.StyleControls();

            _titleText.SetThemeBasedTextColor(ColorResources.PrimaryTextColor);
            _loadErrorMessageTextView.SetThemeBasedTextColor(ColorResources.PrimaryTextColor);
            _maintenanceErrorMessageTextView.SetThemeBasedTextColor(ColorResources.PrimaryTextColor);
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            // Comparing with true also covers a null view model. The handler AddTapHandler returns
            // is kept in _linkPressed and handed back to it on later calls.
            if (ViewModel?.HasUrl == true)
            {
                _linkPressed = _maintenanceErrorMessageTextView.AddTapHandler(() =>
                {
                    ViewModel?.OnLinkPressed();
                }, _linkPressed);
            }

            if(ViewModel is not null)
            {
                // Assigning the callback replaces any earlier one the view model held.
                ViewModel.OnDebugModeTurnedOn = CopyErrorMessageToClipBoard;
            }
        }

        void SetMaintenanceErrorText()
        {
            if (ViewModel is null) { return; }

            if (ViewModel is not null && ViewModel.IsUnderMaintenance)
            {
                // A null MessageText is rendered as an empty string.
                _maintenanceErrorMessageTextView.RenderRichContent(ViewModel?.MessageText ?? string.Empty);
            }
        }

        #region Events 

        EventHandler _linkPressed;
        EventHandler _imageViewDebugModePressed;

        void CopyErrorMessageToClipBoard(string errorMessage)
        {
            // The clipboard is fetched from the view's Context each time a message is copied.
            ClipboardManager clipboardManager = (ClipboardManager)Context.GetSystemService(Context.ClipboardService);

            // An existing clip is first overwritten with an empty plain-text clip. The message is
            // then set as a new plain-text clip with an empty label.
            if (clipboardManager.HasPrimaryClip)
            {
                clipboardManager.PrimaryClip = ClipData.NewPlainText(string.Empty, string.Empty);
            }

            ClipData clipboardData = ClipData.NewPlainText(string.Empty, errorMessage);
            clipboardManager.PrimaryClip = clipboardData;
        }
        #endregion
    }
}

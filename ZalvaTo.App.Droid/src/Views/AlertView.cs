/*
 * Renders an alert described by an AlertOptions value inside a LinearLayout, inflated from the
 * view_alert layout. Assigning AlertOptions builds a new AlertViewModel, and the overridden setup
 * hooks look up the child views, bind them to that view model and size the image by alert type. A
 * button press runs the caller's callback from AlertOptions and then the OnDismiss action. When a
 * dialog this view is registered with is dismissed, the view model's OnDismissed callback runs.
 */
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Components.Buttons;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Views;
using System;

namespace ZalvaTo.App.Droid.Views
{
    public class AlertView : BaseLinearLayout<AlertViewModel>, IDialogInterfaceOnDismissListener
    {
        /// <summary>
        /// Invoked after either button's callback finishes, whether or not that callback was
        /// supplied.
        /// </summary>
        public Action OnDismiss { get; set; }

        View _topMarginFullScreenView;
        ImageView _imageView;
        Title1TextView _titleLabel;
        LinearLayout _messageSection;
        BodyTextView _messageLabel;
        Caption2TextView _disclaimerText;
        SMAPrimaryButton _primaryCallToActionButton;
        Button _secondaryCallToActionButton;
        View _fullScreenBottomFillerView;

        AlertOptions _alertOptions;
        public AlertOptions AlertOptions
        {
            get
            {
                return _alertOptions;
            }
            set
            {
                // The options are kept as well as passed on, because the button handlers read
                // their callbacks from AlertOptions rather than from the view model, so this must
                // be set before any button is pressed.
                _alertOptions = value;
                // Every assignment replaces the view model, so bindings and handlers wired to an
                // earlier instance stay on that instance.
                ViewModel = new AlertViewModel(_alertOptions);
            }
        }

        public AlertView(Context context) : this(context, null)
        {
        }

        public AlertView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Passing this as the root attaches the inflated children to this layout, so FindViews
            // can locate them by id.
            LayoutInflater.From(context).Inflate(Resource.Layout.view_alert, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            this.FindView(ref _topMarginFullScreenView, Resource.Id.viewAlertTopMarginFullScreen);
            this.FindView(ref _imageView, Resource.Id.viewAlertImageView);
            this.FindView(ref _titleLabel, Resource.Id.viewAlertTitleLabel);
            this.FindView(ref _messageSection, Resource.Id.viewAlertMessageSection);
            this.FindView(ref _messageLabel, Resource.Id.viewAlertMessageLabel);
            this.FindView(ref _disclaimerText, Resource.Id.viewAlertDisclaimerText);
            this.FindView(ref _primaryCallToActionButton, Resource.Id.viewAlertPrimaryButton);
            this.FindView(ref _secondaryCallToActionButton, Resource.Id.viewAlertSecondaryButton);
            this.FindView(ref _fullScreenBottomFillerView, Resource.Id.viewAlertFullScreenFillerView);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.ImageName, v => v._imageView, Context, vmToViewConverterOverride: new StringToImageConverter(_imageView, false));
            this.OneWayBind(ViewModel, vm => vm.Title, v => v._titleLabel.Text);
            this.OneWayBind(ViewModel, vm => vm.PrimaryButtonCallToActionText, v => v._primaryCallToActionButton.Text);
            this.OneWayBind(ViewModel, vm => vm.SecondaryButtonCallToActionText, v => v._secondaryCallToActionButton.Text);

            this.OneWayBind(ViewModel, vm => vm.HasImage, v => v._imageView.Visibility, vmToViewConverterOverride: new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.HasPrimaryButton, v => v._primaryCallToActionButton.Visibility, vmToViewConverterOverride: new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.HasSecondaryButton, v => v._secondaryCallToActionButton.Visibility, vmToViewConverterOverride: new IsVisibleConverter());

            this.OneWayBind(ViewModel, vm => vm.DisclaimerText, v => v._disclaimerText.Text);
            this.OneWayBind(ViewModel, vm => vm.HasDisclaimerText, v => v._disclaimerText.Visibility, vmToViewConverterOverride: new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.Message, v => v._messageLabel.Text);

            // The same flag drives both views: the section is shown through IsVisibleConverter,
            // while the single message label's visibility comes from IsGoneConverter.
            this.OneWayBind(ViewModel, vm => vm.HasMessageCollection, v => v._messageSection.Visibility, vmToViewConverterOverride: new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.HasMessageCollection, v => v._messageLabel.Visibility, vmToViewConverterOverride: new IsGoneConverter());

            // Both spacer views follow IsFullScreen, so they appear or disappear together.
            this.OneWayBind(ViewModel, vm => vm.IsFullScreen, v => v._topMarginFullScreenView.Visibility, vmToViewConverterOverride: new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.IsFullScreen, v => v._fullScreenBottomFillerView.Visibility, vmToViewConverterOverride: new IsVisibleConverter());

            // The commands' executions reach the handlers below only through the delegates
            // assigned in SetupActions.
            this.BindCommand(ViewModel, vm => vm.PrimaryButtonCallToActionCommand, v => v._primaryCallToActionButton);
            this.BindCommand(ViewModel, vm => vm.SecondaryButtonCallToActionCommand, v => v._secondaryCallToActionButton);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // Builds a stack of body text views in the message section from a list copy of
            // MessageCollection, passing the tuple (0, 25, 0, 25) along to each.
            if (ViewModel.HasMessageCollection == true)
            {
                _messageSection.BuildStackOfBodyTextViews(ViewModel.MessageCollection.ToList(), new Tuple<int, int, int, int>(0, 25, 0, 25));
            }
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            // The view model calls these delegates from its button commands, routing presses into
            // this view's handlers.
            ViewModel.OnPrimaryButtonCallToAction = HandlePrimaryButtonCallToAction;
            ViewModel.OnSecondaryButtonCallToAction = HandleSecondaryCallToAction;
        }

        protected override void StyleControls()
        {
            base.StyleControls();

            // Full screen alerts get a 120 dp square image, inline info and autopay alerts a 36 dp
            // one, and autopay alerts also tint it with accentPurple. Any other alert type keeps
            // the size set in the layout.
            if (ViewModel.AlertType == AlertType.FullScreenAlert)
            {
                _imageView.LayoutParameters.Height = PixelsUtil.DpToPx(120);
                _imageView.LayoutParameters.Width = PixelsUtil.DpToPx(120);
            }
            else if (ViewModel.AlertType == AlertType.InLineInfo)
            {
                _imageView.LayoutParameters.Height = PixelsUtil.DpToPx(36);
                _imageView.LayoutParameters.Width = PixelsUtil.DpToPx(36);
            }
            else if (ViewModel.AlertType == AlertType.Autopay)
            {
                _imageView.LayoutParameters.Height = PixelsUtil.DpToPx(36);
                _imageView.LayoutParameters.Width = PixelsUtil.DpToPx(36);
                _imageView.SetColorFilter(ColorUtil.GetColor(Context, Resource.Color.accentPurple));
            }
        }

        async Task HandlePrimaryButtonCallToAction()
        {
            // A missing callback is skipped, so the button still dismisses the alert.
            if (AlertOptions.OnPrimaryButtonCallToAction != null)
            {
                await AlertOptions.OnPrimaryButtonCallToAction();
            }

            // Runs only after the awaited callback completes; if that callback throws, the
            // exception leaves this method before OnDismiss is reached.
            OnDismiss?.Invoke();
        }

        async Task HandleSecondaryCallToAction()
        {
            if (AlertOptions.OnSecondaryButtonCallToAction != null)
            {
                await AlertOptions.OnSecondaryButtonCallToAction();
            }

            // Same order as the primary handler: the caller's callback is awaited first, then
            // OnDismiss runs.
            OnDismiss?.Invoke();
        }

        /// <summary>
        /// Explicit interface implementation, separate from the OnDismiss property; it runs when
        /// the dialog itself reports dismissal, not when a button is pressed.
        /// </summary>
        void IDialogInterfaceOnDismissListener.OnDismiss(IDialogInterface dialog)
        {
            ViewModel.OnDismissed?.Invoke();
        }
    }
}

/*
 * Displays an alert described by an AlertOptions value. Setting AlertOptions builds a new
 * AlertViewModel whose properties are bound one way to an image, a title, two messages, two
 * buttons and two full-screen spacer views. The button commands reach the view model's callbacks,
 * which this view points at handlers that run the options' own callbacks. The secondary handler
 * then also raises OnDismiss. When registered as a dialog dismiss listener, the view passes
 * dismissal on to the view model's OnDismissed.
 */
using System;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.Res;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Components.Buttons;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.App.Droid.Views
{
    [Obsolete("Please don't use this for any other layouts, Only intended for temporary use for PermissionsContextPromptsFragment")]
    public class AlternateAlertView : BaseLinearLayout<AlertViewModel>, IDialogInterfaceOnDismissListener
    {
        private View _topMarginFullScreenView;
        private ImageView _imageView;
        private Title1TextView _titleLabel;
        private BodyTextView _messageLabel1, _messageLabel2;
        private SMAPrimaryButton _primaryCallToActionButton;
        private SMASecondaryButton _secondaryCallToActionButton;
        private View _fullScreenBottomFillerView;
        private AlertOptions _alertOptions;

        public AlternateAlertView(Context context) : this(context, null)
        {
        }

        public AlternateAlertView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Inflating with this view as the root attaches the layout's children directly to it,
            // which is where the FindView lookups search.
            LayoutInflater.From(context).Inflate(Resource.Layout.view_alternate_alert, this);
        }

        public AlertOptions AlertOptions
        {
            get => _alertOptions;
            set
            {
                _alertOptions = value;

                // Each assignment replaces the view model with a fresh one built from the new
                // options, so nothing from an earlier view model carries over.
                ViewModel = new AlertViewModel(_alertOptions);
            }
        }

        /// <summary>
        /// Raised only at the end of the secondary button handler; the primary button path never
        /// calls it.
        /// </summary>
        public Action? OnDismiss { get; set; }

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            this.FindView(ref _topMarginFullScreenView, Resource.Id.top_margin);
            this.FindView(ref _imageView, Resource.Id.image);
            this.FindView(ref _titleLabel, Resource.Id.title);
            this.FindView(ref _messageLabel1, Resource.Id.message1);
            this.FindView(ref _messageLabel2, Resource.Id.message2);
            this.FindView(ref _primaryCallToActionButton, Resource.Id.primaryCallToActionButton);
            this.FindView(ref _secondaryCallToActionButton, Resource.Id.secondaryCallToActionButton);
            this.FindView(ref _fullScreenBottomFillerView, Resource.Id.full_screen_filler_bottom);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.ImageName, v => v._imageView, new StringToImageConverter(_imageView, false));

            this.OneWayBind(ViewModel, vm => vm.Title, v => v._titleLabel.Text);
            this.OneWayBind(ViewModel, vm => vm.Message, v => v._messageLabel1.Text);
            // The second message's visibility depends on HasSecondMessage and not on whether its
            // text is empty.
            this.OneWayBind(ViewModel, vm => vm.HasSecondMessage, v => v._messageLabel2.Visibility, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.SecondMessage, v => v._messageLabel2.Text);

            this.OneWayBind(ViewModel, vm => vm.PrimaryButtonCallToActionText, v => v._primaryCallToActionButton.Text);
            this.OneWayBind(ViewModel, vm => vm.SecondaryButtonCallToActionText, v => v._secondaryCallToActionButton.Text);

            this.OneWayBind(ViewModel, vm => vm.HasImage, v => v._imageView.Visibility, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.HasPrimaryButton, v => v._primaryCallToActionButton.Visibility, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.HasSecondaryButton, v => v._secondaryCallToActionButton.Visibility, new IsVisibleConverter());

            // Both spacers follow IsFullScreen, so they are shown or hidden together.
            this.OneWayBind(ViewModel, vm => vm.IsFullScreen, v => v._topMarginFullScreenView.Visibility, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.IsFullScreen, v => v._fullScreenBottomFillerView.Visibility, new IsVisibleConverter());

            this.BindCommand(ViewModel, vm => vm.PrimaryButtonCallToActionCommand, v => v._primaryCallToActionButton);
            this.BindCommand(ViewModel, vm => vm.SecondaryButtonCallToActionCommand, v => v._secondaryCallToActionButton);
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            // The handlers read the AlertOptions property when they run, so they use whichever
            // options are current at that moment.
            ViewModel.OnPrimaryButtonCallToAction = HandlePrimaryButtonCallToAction;
            ViewModel.OnSecondaryButtonCallToAction = HandleSecondaryCallToAction;
        }

        private async Task HandlePrimaryButtonCallToAction()
        {
            // When the options supply no callback, pressing the button does nothing more here.
            if(AlertOptions.OnPrimaryButtonCallToAction != null)
                await AlertOptions.OnPrimaryButtonCallToAction();
        }

        private async Task HandleSecondaryCallToAction()
        {
            if (AlertOptions.OnSecondaryButtonCallToAction != null)
                await AlertOptions.OnSecondaryButtonCallToAction();

            // This runs only after the awaited callback completes, so an exception from the
            // callback skips the dismissal.
            OnDismiss?.Invoke();
        }

        /// <summary>
        /// This explicit interface method is separate from the OnDismiss property. It only forwards
        /// to the view model's OnDismissed, and does nothing when that is null.
        /// </summary>
        void IDialogInterfaceOnDismissListener.OnDismiss(IDialogInterface? dialog)
        {
            ViewModel.OnDismissed?.Invoke();
        }
    }
}

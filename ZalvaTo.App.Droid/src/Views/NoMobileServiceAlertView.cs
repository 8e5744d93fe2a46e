/*
 * An Android alert view that is driven by NoMobileServiceAlertOptions. Assigning the options
 * builds the view model. The bindings then copy its image name, texts and button labels into the
 * inflated child views, and link the two link views to its commands. The view model calls back
 * into the handlers here, which await the caller's delegates and then raise OnDismiss. When the
 * hosting dialog closes, the view forwards that to the view model's OnDismissed.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
    public class NoMobileServiceAlertView : BaseLinearLayout<NoMobileServiceAlertViewModel>, IDialogInterfaceOnDismissListener
    {
        View _nmsTopMarginFullScreenView;
        View _nmsBottomMarginFullScreenView;
        View _nmsDividerView;

        ImageView _nmsImageView;
        Title1TextView _nmsTitleLabel;
        BodyTextView _nmsDescriptionLabel;
        BodyTextView _nmsSubDescriptionLabel;
        LinkTextView _nmsLearnAboutZalvaTo;
        LinkTextView _nmsDownloadMyAlbeto;

        NoMobileServiceAlertOptions _noMobileServiceAlertOptions;

        public NoMobileServiceAlertView (Context context) : this (context, null)
        {
        }

        public NoMobileServiceAlertView (Context context, IAttributeSet attrs) : 
            base (context, attrs)
        {
            // Inflating with this view as the root attaches the layout's children here, so the ids
            // looked up in FindViews must exist in this layout.
            LayoutInflater.From(context).Inflate(Resource.Layout.no_mobile_service_alert_view, this);
        }

        public NoMobileServiceAlertOptions NoMobileServiceAlertOptions
        {
            get
            {
                return _noMobileServiceAlertOptions;
            }
            set
            {
                _noMobileServiceAlertOptions = value;
                // Each assignment replaces the view model with a new one built from these options.
                // The handlers below read the options through this property when a button is
                // pressed.
                ViewModel = new NoMobileServiceAlertViewModel(_noMobileServiceAlertOptions);
            }
        }

        /// <summary>
        /// Raised after either button's handler has finished, so the host can close the alert.
        /// </summary>
        public Action OnDismiss { set; get; }

        protected override void FindViews (View view)
        {
            base.FindViews (view);

            this.FindView(ref _nmsTopMarginFullScreenView,
                          Resource.Id.nms_top_margin_fullscreen_view);
            this.FindView(ref _nmsImageView,
                          Resource.Id.nms_image);
            this.FindView(ref _nmsDividerView, 
                          Resource.Id.nms_divider_view);
            this.FindView(ref _nmsTitleLabel,
                          Resource.Id.nms_title);
            this.FindView(ref _nmsDescriptionLabel,
                          Resource.Id.nms_description);
            this.FindView(ref _nmsSubDescriptionLabel,
                          Resource.Id.nms_sub_description);
            this.FindView(ref _nmsLearnAboutZalvaTo,
                          Resource.Id.nms_learn_about_zalvato);
            this.FindView(ref _nmsDownloadMyAlbeto,
                          Resource.Id.nms_download_my_albeto);
            this.FindView(ref _nmsBottomMarginFullScreenView,
                          Resource.Id.nms_bottom_margin_fullscreen_view);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            // The image is set through a converter that turns the view model's image name into
            // content for the image view, rather than assigned as text.
            this.OneWayBind (ViewModel, vm => vm.ImageName, v => v._nmsImageView, this.Context, new StringToImageConverter(_nmsImageView, false));
            this.OneWayBind (ViewModel, vm => vm.Title, v => v._nmsTitleLabel.Text);
            this.OneWayBind (ViewModel, vm => vm.Description, v => v._nmsDescriptionLabel.Text);
            this.OneWayBind (ViewModel, vm => vm.SubDescription, v => v._nmsSubDescriptionLabel.Text);

            this.OneWayBind (ViewModel, vm => vm.PrimaryButtonText, v => v._nmsLearnAboutZalvaTo.LinkText);
            this.OneWayBind (ViewModel, vm => vm.SecondaryButtonText, v => v._nmsDownloadMyAlbeto.LinkText);

            // Pressing either link view runs the matching view model command. That command leads
            // back to the handlers assigned in SetupActions.
            this.BindCommand(ViewModel, vm => vm.PrimaryButtonCallToActionCommand, v => v._nmsLearnAboutZalvaTo);
            this.BindCommand(ViewModel, vm => vm.SecondaaryButtonCallToActionCommand, v => v._nmsDownloadMyAlbeto);
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            // ViewModel is dereferenced here, so a view model must exist when SetupActions runs.
            ViewModel.OnPrimaryButtonCallToAction = HandlePrimaryButtonCallToAction;
            ViewModel.OnSecondaryButtonCallToAction = HandleSecondaryCallToAction;

        }

        /// <summary>
        /// A null primary delegate is skipped, and OnDismiss is still raised. If the awaited
        /// delegate throws, OnDismiss is never reached.
        /// </summary>
        async System.Threading.Tasks.Task HandlePrimaryButtonCallToAction()
        {
            if (NoMobileServiceAlertOptions.OnPrimaryButtonCallToAction != null)
            {
                await NoMobileServiceAlertOptions.OnPrimaryButtonCallToAction();
            }

            OnDismiss?.Invoke();
        }

        /// <summary>
        /// Mirrors the primary handler for the secondary button: await the optional delegate, then
        /// raise OnDismiss.
        /// </summary>
        async System.Threading.Tasks.Task HandleSecondaryCallToAction()
        {
            if (NoMobileServiceAlertOptions.OnSecondaryButtonCallToAction != null)
            {
                await NoMobileServiceAlertOptions.OnSecondaryButtonCallToAction();
            }

            OnDismiss?.Invoke();
        }

        /// <summary>
        /// Implemented explicitly, so it does not collide with the OnDismiss property. Android
        /// calls it however the dialog is closed, and it forwards to OnDismissed only if one is
        /// set.
        /// </summary>
        void IDialogInterfaceOnDismissListener.OnDismiss(IDialogInterface dialog)
        {
            ViewModel.OnDismissed?.Invoke();
        }
    }
}

/*
 * Shows a screen telling the user that an app update is required. The layout is inflated in either
 * constructor, and the overridden hooks then look up its child views, bind them one way to the
 * view model's image name, title, message and button text, bind the button to the app-store
 * command, set text colours and move accessibility focus to the title. Each hook calls its base
 * version before doing its own work.
 */
using Android.Runtime;
using Android.Content;
using Android.Util;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Helpers;
using ZalvaTo.App.Droid.Components.Buttons;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ZalvaTo.App.Droid.Converters;
using Android.Views;

namespace ZalvaTo.App.Droid.Views
{
    public class UpdateRequiredView : BaseLinearLayout<UpdateRequiredViewModel>
    {
        private ImageView _phoneImageView;
        private Title1TextView _titleText;
        private Caption1TextView _messageText;
        private SMAPrimaryButton _gotoButton;

        public UpdateRequiredView(Context context) : base(context)
        {
            var inflater = Android.Views.LayoutInflater.From(context);
            // Passing this as the root attaches the inflated children to this layout, so FindViews
            // can look them up by id.
            inflater.Inflate(Resource.Layout.update_required, this);
        }

        public UpdateRequiredView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var inflater = Android.Views.LayoutInflater.From(context);
            // Same inflation as the single-argument constructor; this one is used when the view is
            // created with attributes, as from XML.
            inflater.Inflate(Resource.Layout.update_required, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref _phoneImageView, Resource.Id.phoneImage);
            view.FindView(ref _titleText, Resource.Id.titleText);
            view.FindView(ref _messageText, Resource.Id.messageText);

            view.FindView(ref _gotoButton, Resource.Id.gotoButton);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            // The converter is given the image view itself, so it can turn the view model's image
            // name into an image shown on that view.
            this.OneWayBind(ViewModel, vm => vm.ImageName, v => v._phoneImageView, Context, new StringToImageConverter(_phoneImageView, false));

            this.OneWayBind(ViewModel, vm => vm.TitleText, v => v._titleText.Text);
            this.OneWayBind(ViewModel, vm => vm.MessageText, v => v._messageText.Text);
            this.OneWayBind(ViewModel, vm => vm.GotoAppStoreText, v => v._gotoButton.Text);
            // BindCommand runs GotoAppStoreCommand when the button is clicked.
            this.BindCommand(ViewModel, vm => vm.GotoAppStoreCommand, v => v._gotoButton);
        }

        protected override void StyleControls()
        {
            base.StyleControls();
            // Both text views use the same theme-based primary text colour.
            _titleText.SetThemeBasedTextColor(ColorResources.PrimaryTextColor);
            _messageText.SetThemeBasedTextColor(ColorResources.PrimaryTextColor);
        }


        protected override void SetupActions()
        {
            base.SetupActions();
            // Accessibility focus goes to the title, so it is the first element focused on the
            // screen.
            AccessibilityUtil.Focus(_titleText, true, 2000);
        }
    }
}

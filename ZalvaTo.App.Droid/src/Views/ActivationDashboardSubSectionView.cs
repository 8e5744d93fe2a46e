/*
 * A custom Android linear layout that shows one activation sub-section: a title, a description, an
 * error icon and two buttons, all driven by an ActivationDashboardSubSectionViewModel. The
 * constructor inflates the layout resource into this view. FindViews then stores the child views
 * in fields, and SetupBindings ties view-model properties to their text and visibility and ties
 * both button commands. StyleControls tints the error icon, and SetupActions gives the view model
 * a callback that opens the port-transfer form. The bindings and the tint use the fields FindViews
 * fills, so FindViews has to run before them.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.ViewModels.Views;
using Unit = System.Reactive.Unit;

namespace ZalvaTo.App.Droid.Views
{
    public class ActivationDashboardSubSectionView : BaseLinearLayout<ActivationDashboardSubSectionViewModel>
    {
        private LinearLayout _activationSubSectionView;
        private ImageView _errorImageView;
        private Title3TextView _titleLabel;
        private BodyTextView _descriptionLabel;
        private LinearLayout _buttonContainerLinearLayout;
        private View _verticalSpacingView;
        private Components.Buttons.SMAPrimaryButton _activationSupportNumberButton;
        private Components.Buttons.SMABorderlessButton _transferPinHelpButton;

        public LinearLayout GetActivationSubSectionView => _activationSubSectionView;

        public Title3TextView GetTitleLabel => _titleLabel;

        public ActivationDashboardSubSectionView(Context context) : this(context, null)
        {
        }

        public ActivationDashboardSubSectionView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Passing this as the root attaches the inflated layout as children of this view, so
            // FindViews can look the child views up from here.
            LayoutInflater.From(context).Inflate(Resource.Layout.layout_activation_dashboard_sub_section, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref _activationSubSectionView, Resource.Id.ActivationDashboardSubSectionViewContainer);
            view.FindView(ref _errorImageView, Resource.Id.ActivationDashboardSubsectionErrorImageView);
            view.FindView(ref _titleLabel, Resource.Id.ActivationDashboardSubsectionTitleLabel);
            view.FindView(ref _descriptionLabel, Resource.Id.ActivationDashboardSubsectionDescriptionLabel);
            view.FindView(ref _buttonContainerLinearLayout, Resource.Id.ActivationDashboardButtonContainerLinearLayout);
            view.FindView(ref _verticalSpacingView, Resource.Id.ActivationDashboardVerticalSpacingView);
            view.FindView(ref _activationSupportNumberButton, Resource.Id.ActivationDashboardSupportButton);
            view.FindView(ref _transferPinHelpButton, Resource.Id.ActivationDashboardHelpButton);
        }
        
        protected override void SetupBindings()
        {
            base.SetupBindings();
            this.OneWayBind(ViewModel, vm => vm.Title, v => v._titleLabel.Text);
            this.OneWayBind(ViewModel, vm => vm.Description, v => v._descriptionLabel.Text);
            this.OneWayBind(ViewModel, vm => vm.PrimaryButtonText, v => v._activationSupportNumberButton.Text);
            this.OneWayBind(ViewModel, vm => vm.SecondaryButtonText, v => v._transferPinHelpButton.Text);
            // The converter is built with the current _errorImageView, so that field must already
            // be set when the bindings are created.
            this.OneWayBind(ViewModel, vm => vm.ErrorImageName, v => v._errorImageView, false, new StringToImageConverter(_errorImageView, false));
            // DeviceInErrorState shows or hides both the error icon and the button container
            // together.
            this.OneWayBind(ViewModel, vm => vm.DeviceInErrorState, v => v._errorImageView.Visibility, false, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.DeviceInErrorState, v => v._buttonContainerLinearLayout.Visibility, false, new IsVisibleConverter());
            // The spacer is bound through IsGoneConverter, while the help button on the next line
            // uses IsVisibleConverter on the same DeviceIn6PErrorState flag.
            this.OneWayBind(ViewModel, vm => vm.DeviceIn6PErrorState, v => v._verticalSpacingView.Visibility, false, new IsGoneConverter());
            this.OneWayBind(ViewModel, vm => vm.DeviceIn6PErrorState, v => v._transferPinHelpButton.Visibility, false, new IsVisibleConverter());
            this.BindCommand(ViewModel, vm => vm.SecondaryButtonCommand, v => v._transferPinHelpButton);
            this.BindCommand(ViewModel, vm => vm.PrimaryButtonCommand, v => v._activationSupportNumberButton);
        }

        protected override void StyleControls()
        {
            base.StyleControls();
            _errorImageView.SetColorFilter(ColorUtil.GetColor(this.Context, Resource.Color.albetoRed));
        }

        protected override void SetupActions()
        {
            base.SetupActions();
            // This is a plain assignment, so it replaces any earlier handler, and ViewModel must
            // already be set when this runs.
            ViewModel.OnUpdateCarrierInfoButtonPressed = NavigateToPortForm;
        }
        
        private void NavigateToPortForm(Lib.Core.Models.DeviceV2 device)
        {
            // Only the context and the device are passed to the intent factory; the other two
            // arguments are null.
            var intent = Activities.PortTransferNumberFormActivity.NewIntent(this.Context, null, device, null);
            Context.StartActivity(intent);
        }
    }
}

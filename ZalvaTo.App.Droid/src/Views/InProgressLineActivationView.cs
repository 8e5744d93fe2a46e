/*
 * Shows the state of a line activation that is in progress: nested device details, the line's name
 * and number, time-frame text and an OK button, all driven by an
 * InProgressLineActivationViewModel. The constructor inflates the layout into this view, FindViews
 * stores each child by id, and SetupBindings copies view-model values into those children one way
 * and wires the button to a command. The device details are handled by a nested
 * DeviceActivationInfoView, which binds its own child view model.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Views;
using AndroidX.CardView.Widget;
using AndroidX.Core.Widget;
using ReactiveUI;
using Android.Widget;
using ZalvaTo.App.Droid.Components.Buttons;

namespace ZalvaTo.App.Droid.Views
{
    public class InProgressLineActivationView : BaseLinearLayout<InProgressLineActivationViewModel>
    {
        #region Private/Protected

        private DeviceActivationInfoView _deviceActivationInfoView;
        private CardView _cardView;
        private ContentLoadingProgressBar _loadingProgressBar;
        private BodyTextView _lineName;
        private Title3TextView _lineNumber;
        private BodyTextView _timeFrameDetails;
        private SMASecondaryButton _okButton;

        #endregion

        public InProgressLineActivationView(Context context)
            : this(context, null)
        {
        }

        public InProgressLineActivationView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var view = LayoutInflater.From(context).Inflate(Resource.Layout.in_progress_line_activation_layout, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref _deviceActivationInfoView, Resource.Id.device_info_view);
            view.FindView(ref _cardView, Resource.Id.line_activated_cardview);
            view.FindView(ref _loadingProgressBar, Resource.Id.activation_progressbar);
            view.FindView(ref _lineName, Resource.Id.line_name_value);
            view.FindView(ref _lineNumber, Resource.Id.line_number_value);
            view.FindView(ref _timeFrameDetails, Resource.Id.time_frame_details_value);
            view.FindView(ref _okButton, Resource.Id.ok_button);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();
            // Hands the child view model to the nested view, and that view binds the image,
            // description and IMEI itself.
            this.OneWayBind(ViewModel, 
                vm => vm.DeviceActivationInfoViewModel,
                v => v._deviceActivationInfoView.ViewModel);

            this.OneWayBind(ViewModel, 
                vm => vm.LineName, 
                v => v._lineName.Text);

            this.OneWayBind(ViewModel, 
                vm => vm.LineNumber, 
                v => v._lineNumber.Text);

            this.OneWayBind(ViewModel, 
                vm => vm.ActivationTimeFrameDetails, 
                v => v._timeFrameDetails.Text);

            this.OneWayBind(ViewModel, 
                vm => vm.OkButtonText, 
                v => v._okButton.Text);

            // Tapping the button runs the command, and ReactiveUI keeps the button's enabled state
            // in step with whether the command can execute.
            this.BindCommand(ViewModel, 
                vm => vm.OkButtonCommand,
                v => v._okButton);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // Clearing the delegate drops any custom accessibility handling on the line number, so
            // it falls back to the platform's default behaviour.
            _lineNumber.SetAccessibilityDelegate(null);
        }
    }
}

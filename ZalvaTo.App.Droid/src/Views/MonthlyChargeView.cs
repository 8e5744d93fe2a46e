/*
 * Shows one monthly charge as an Android compound layout driven by a MonthlyChargeViewModel. The
 * constructor inflates the layout into this view. FindViews stores the child controls in fields,
 * which SetupBindings, SetupAccessibility and StyleControls then read, so the lookups must run
 * before those three. The bindings push texts and visibility flags from the view model to the
 * controls and tie the buttons to commands that show record logs or the list of charges. For
 * accessibility the container stands as one element described by ChargeAccessibilityText, while
 * the labels inside it are hidden from screen readers.
 */
namespace ZalvaTo.App.Droid.Views {
    using System.Linq.Expressions;
    using Android.Content;
    using Android.Runtime;
    using Android.Util;
    using Android.Views;
    using Android.Widget;
    using ReactiveUI;
    using ZalvaTo.App.Droid;
    using ZalvaTo.App.Droid.Converters;
    using ZalvaTo.App.Droid.Extensions;
    using ZalvaTo.Lib.Core.ViewModels.Views;
    using ZalvaTo.App.Droid.Utils;

    /// <summary>
    /// Every control field stays null until FindViews assigns it.
    /// </summary>
    public class MonthlyChargeView : BaseLinearLayout<MonthlyChargeViewModel> {
        private BodyTextView _chargeLabel;
        private BodyTextView _chargeAmountLabel;
        private LinearLayout _deviceLinearLayout;
        private Caption2TextView _deviceInfoLabel;
        private Caption2TextView _remainingBalanceLabel;
        private Button _longDistanceCallsButton;
        private LinearLayout _roamingLayout;
        private Button _roamingCallsButton;
        /// <summary>
        /// This separator sits between the roaming calls and texts buttons; its visibility comes
        /// from HasCallsSeparator and its text from RecordLogSeparatorText.
        /// </summary>
        private ButtonTextView _callsSeparator;
        private Button _roamingTextsButton;
        /// <summary>
        /// This separator takes the same RecordLogSeparatorText as _callsSeparator, but
        /// HasMessagesSeparator decides whether it shows.
        /// </summary>
        private ButtonTextView _textsSeparator;
        private Button _roamingDataButton;
        private RelativeLayout _monthlyChargeContainer;
        private Button _internationalViewChargesButton;

        /// <summary>
        /// Used when the view is created in code; it passes null attributes to the layout-inflation
        /// constructor.
        /// </summary>
        public MonthlyChargeView(Context context) : this(context, null) {
        }

        public MonthlyChargeView(Context context, IAttributeSet attrs) : base(context, attrs) {
            // With this view as the root, inflation attaches the layout's children under it, so
            // the ids in FindViews resolve inside this view.
            LayoutInflater.From(context).Inflate(Resource.Layout.MonthlyChargeView, this);
        }

        protected override void FindViews(View view) {
            base.FindViews(view);
            // Each call fills the field through ref with the child that has the given id in the
            // MonthlyChargeView layout.
            view.FindView(ref _chargeLabel, Resource.Id.monthlyChargeView_chargeText);
            view.FindView(ref _chargeAmountLabel, Resource.Id.monthlyChargeView_chargeAmountText);
            view.FindView(ref _deviceLinearLayout, Resource.Id.monthlyChargeView_deviceInfoLayout);
            view.FindView(ref _deviceInfoLabel, Resource.Id.monthlyChargeView_deviceInfo);
            view.FindView(ref _remainingBalanceLabel, Resource.Id.monthlyChargeView_remainingBalance);
            view.FindView(ref _longDistanceCallsButton, Resource.Id.monthlyChargeView_longDistanceCallsButton);
            view.FindView(ref _roamingLayout, Resource.Id.monthlyChargeView_roamingLayout);
            view.FindView(ref _roamingCallsButton, Resource.Id.monthlyChargeView_roamingCallsButton);
            view.FindView(ref _callsSeparator, Resource.Id.monthlyChargeView_callRecordsDivider);
            view.FindView(ref _roamingTextsButton, Resource.Id.monthlyChargeView_roamingTextsButton);
            view.FindView(ref _textsSeparator, Resource.Id.monthlyChargeView_messagesDivider);
            view.FindView(ref _roamingDataButton, Resource.Id.monthlyChargeView_roamingDataButton);
            view.FindView(ref _monthlyChargeContainer, Resource.Id.monthlyChargeView_container);
            view.FindView(ref _internationalViewChargesButton, Resource.Id.monthlyChargeView_viewChargesButton);
        }

        protected override void SetupBindings() {
            base.SetupBindings();
            // The bindings run from view model to view only, so changing a control never writes
            // back to the view model.
            this.OneWayBind(ViewModel, vm => vm.ChargeText, v => v._chargeLabel.Text);
            this.OneWayBind(ViewModel, vm => vm.ChargeAmountText, v => v._chargeAmountLabel.Text);
            // IsVisibleConverter turns each boolean flag into the target control's Visibility.
            this.OneWayBind(ViewModel, vm => vm.HasDeviceInfo, v => v._deviceLinearLayout.Visibility, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.HasRemainingBalanceText, v => v._remainingBalanceLabel.Visibility, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.HasDeviceInfoText, v => v._deviceInfoLabel.Visibility, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.MonthlyChargeInfoText, v => v._deviceInfoLabel.Text);
            this.OneWayBind(ViewModel, vm => vm.RemainingBalanceText, v => v._remainingBalanceLabel.Text);
            // The long distance button and the roaming calls button share CallsText and
            // ShowCallRecordLogs. IsInternationalLongDistanceCharge and
            // IsInternationalRoamingCharge decide which of them can appear.
            this.OneWayBind(ViewModel, vm => vm.IsInternationalLongDistanceCharge, v => v._longDistanceCallsButton.Visibility, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.CallsText, v => v._longDistanceCallsButton.Text);
            this.BindCommand(ViewModel, vm => vm.ShowCallRecordLogs, v => v._longDistanceCallsButton);

            // Hiding _roamingLayout hides every roaming button at once. Inside it, HasCalls,
            // HasMessages and HasData still hide each button on its own.
            this.OneWayBind(ViewModel, vm => vm.IsInternationalRoamingCharge, v => v._roamingLayout.Visibility, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.HasCalls, v => v._roamingCallsButton.Visibility, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.CallsText, v => v._roamingCallsButton.Text);
            this.BindCommand(ViewModel, vm => vm.ShowCallRecordLogs, v => v._roamingCallsButton);
            this.OneWayBind(ViewModel, vm => vm.HasCallsSeparator, v => v._callsSeparator.Visibility, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.RecordLogSeparatorText, v => v._callsSeparator.Text);
            this.OneWayBind(ViewModel, vm => vm.HasMessages, v => v._roamingTextsButton.Visibility, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.MessagesText, v => v._roamingTextsButton.Text);
            this.BindCommand(ViewModel, vm => vm.ShowTextRecordLogs, v => v._roamingTextsButton);
            this.OneWayBind(ViewModel, vm => vm.HasMessagesSeparator, v => v._textsSeparator.Visibility, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.RecordLogSeparatorText, v => v._textsSeparator.Text);
            this.OneWayBind(ViewModel, vm => vm.HasData, v => v._roamingDataButton.Visibility, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.DataText, v => v._roamingDataButton.Text);
            this.BindCommand(ViewModel, vm => vm.ShowDataRecordLogs, v => v._roamingDataButton);
            // The container's description carries the whole charge for screen readers, because the
            // labels inside it are cut out of accessibility in SetupAccessibility.
            this.OneWayBind(ViewModel, vm => vm.ChargeAccessibilityText, v => v._monthlyChargeContainer.ContentDescription);
            this.OneWayBind(ViewModel, vm => vm.HasRoamingCharges, v => v._internationalViewChargesButton.Visibility, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.ViewChargesText, v => v._internationalViewChargesButton.Text);
            this.BindCommand(ViewModel, vm => vm.ShowChargesList, v => v._internationalViewChargesButton);
        }

        protected override void SetupAccessibility() {
            base.SetupAccessibility();

            // Without these lines a screen reader could read the separators and charge labels one
            // by one as well as the container description.
            _callsSeparator.ImportantForAccessibility = ImportantForAccessibility.No;
            _textsSeparator.ImportantForAccessibility = ImportantForAccessibility.No;
            _chargeAmountLabel.ImportantForAccessibility = ImportantForAccessibility.No;
            _chargeLabel.ImportantForAccessibility = ImportantForAccessibility.No;

            _monthlyChargeContainer.ImportantForAccessibility = ImportantForAccessibility.Yes;
        }

        protected override void StyleControls() {
            base.StyleControls();
            // ChargeAmountTextColor is read once here and is not bound, so a later change to it
            // doesn't recolour the amount. ViewModel must already be set when this runs.
            ThemeUtil.SetThemeBasedTextColorType(_chargeAmountLabel, ViewModel.ChargeAmountTextColor);
        }
    }
}

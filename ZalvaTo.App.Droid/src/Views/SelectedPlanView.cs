/*
 * Shows one selected plan as an Android view: its title, price, description and the buttons to
 * switch plans or cancel a pending switch. The constructor inflates the layout into this view.
 * FindViews then stores the child widgets in fields, and SetupBindings and SetupAccessibility both
 * work on those fields. Each bound value comes one way from SelectedPlanViewModel.
 */
using System.Reactive.Disposables;
using Android.Content;
using Android.Util;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.Constants;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ReactiveUI;
using Android.Views;
using Android.Widget;
using Android.App;

namespace ZalvaTo.App.Droid.Views
{
    public class SelectedPlanView : BaseLinearLayout<SelectedPlanViewModel>
    {
        private BodyTextView _selectedPlanTitle;
        private Caption2TextView _startsAtText;
        private Title2TextView _currencySymbol;
        private DisplayTextView _costValue;
        private Title2TextView _perLineText;
        private BodyTextView _planDescription;
        private Button _switchPlanButton;
        private LinearLayout _cancelPlanLayout;
        private BodyTextView _switchTimeframeText;
        private Button _cancelPlanButton;
        private RelativeLayout _costPerLineContainer;

        /// <summary>
        /// Chains to the two-argument constructor with null attributes, for instances created in
        /// code.
        /// </summary>
        public SelectedPlanView(Context context) : this(context, null)
        {
        }

        public SelectedPlanView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var layout = LayoutInflater.From(context);
            // Passing this as the root attaches the inflated children to this view, which lets
            // FindViews find their ids.
            layout.Inflate(Resource.Layout.SelectedPlanView, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            // Several ids differ from the field names (perLeadText, pmComparisonText,
            // upgradePlan), so check the layout before renaming either side.
            view.FindView(ref _selectedPlanTitle, Resource.Id.planTitle);
            view.FindView(ref _startsAtText, Resource.Id.startsAtText);
            view.FindView(ref _currencySymbol, Resource.Id.planPriceSymbol);
            view.FindView(ref _costValue, Resource.Id.planPriceValue);
            view.FindView(ref _perLineText, Resource.Id.perLeadText);
            view.FindView(ref _planDescription, Resource.Id.pmComparisonText);
            view.FindView(ref _switchPlanButton, Resource.Id.upgradePlan);
            view.FindView(ref _cancelPlanLayout, Resource.Id.cancelUpgradeLayout);
            view.FindView(ref _switchTimeframeText, Resource.Id.changesAtText);
            view.FindView(ref _cancelPlanButton, Resource.Id.cancelUpgradeButton);
            view.FindView(ref _costPerLineContainer, Resource.Id.planPriceValueContainer);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.Title, v => v._selectedPlanTitle.Text);
            this.OneWayBind(ViewModel, vm => vm.StartsAtCopyText, v => v._startsAtText.Text);
            // IsBTGPlan, not the starts-at text itself, decides through IsVisibleConverter whether
            // the starts-at text is displayed.
            this.OneWayBind(ViewModel, vm => vm.IsBTGPlan, v => v._startsAtText.Visibility, null, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.AccessibilityLabel, v => v._costPerLineContainer.ContentDescription);
            this.OneWayBind(ViewModel, vm => vm.CurrencySymbol, v => v._currencySymbol.Text);
            this.OneWayBind(ViewModel, vm => vm.Cost, v => v._costValue.Text);
            this.OneWayBind(ViewModel, vm => vm.LineSubscript, v => v._perLineText.Text);
            this.OneWayBind(ViewModel, vm => vm.Description, v => v._planDescription.Text);
            this.OneWayBind(ViewModel, vm => vm.SwitchPlanButtonText, v => v._switchPlanButton.Text);
            this.OneWayBind(ViewModel, vm => vm.SwitchTimeFrameText, v => v._switchTimeframeText.Text);
            // Binds the whole text view, and the converter is built with _switchTimeframeText as
            // it is right now, so FindViews must already have filled that field.
            this.OneWayBind(ViewModel, vm => vm.PendingChangeTextColor, v => v._switchTimeframeText, null, new TextColorTypeConverter(_switchTimeframeText));
            this.OneWayBind(ViewModel, vm => vm.CancelPlanSwitchButtonText, v => v._cancelPlanButton.Text);

            // The command bindings are added to the view model's LocalDisposables, so disposing
            // those also unhooks the buttons.
            this.BindCommand(ViewModel, vm => vm.SwitchPlanCommand, v => v._switchPlanButton).DisposeWith(ViewModel?.LocalDisposables);
            this.BindCommand(ViewModel, vm => vm.CancelSwitchPlanCommand, v => v._cancelPlanButton).DisposeWith(ViewModel?.LocalDisposables);

            // IsPendingPlanChange drives both the switch button and the cancel layout, through
            // IsGoneConverter here and IsVisibleConverter on the next line.
            this.OneWayBind(ViewModel, vm => vm.IsPendingPlanChange, v => v._switchPlanButton.Visibility, null, new IsGoneConverter());
            this.OneWayBind(ViewModel, vm => vm.IsPendingPlanChange, v => v._cancelPlanLayout.Visibility, null, new IsVisibleConverter());
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();

            // Only the container is exposed to accessibility, so a screen reader reads the
            // AccessibilityLabel bound to it as one item rather than the symbol, cost and per-line
            // text separately.
            _costPerLineContainer.ImportantForAccessibility = ImportantForAccessibility.Yes;
            _currencySymbol.ImportantForAccessibility = ImportantForAccessibility.No;
            _costValue.ImportantForAccessibility = ImportantForAccessibility.No;
            _perLineText.ImportantForAccessibility = ImportantForAccessibility.No;
        }
    }
}

/*
 * Renders the special offers and updates section. The constructor inflates its layout, and
 * FindViews caches five child views. SetupBindings feeds the title, the description, the child
 * view models and the latency message's visibility from the view model. SetupControls sets the
 * opt-in status text, and SetupActions hands the view model a callback that opens the special
 * offers screen. The bindings, controls and actions all read the fields that FindViews fills.
 */
using System.Linq.Expressions;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using ReactiveUI;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Views;


namespace ZalvaTo.App.Droid.Views
{
    public class SpecialOffersSectionView : BaseLinearLayout<SpecialOffersSectionViewModel>
    {

        private Title2TextView _specialOffersAndUpdatesTitle;
        private BodyTextView _specialOffersAndUpdatesDescription;
        private BodyTextView _optInStatusText;
        private SingleElementView _specialOffersAndUpdatesManagePreferencesView;
        private UpdateLatencyMessageView _specialOffersLatencyMessageView;

        public SpecialOffersSectionView(Context context) : this(context, null)
        {
        }

        public SpecialOffersSectionView(Context context, IAttributeSet attrs) : base(context, attrs)
        {

            // Passing this as the root attaches the inflated views as children of this section.
            LayoutInflater.From(context).Inflate(Resource.Layout.special_offers_section_layout, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref _specialOffersAndUpdatesTitle, Resource.Id.special_offers_updates_title);
            view.FindView(ref _specialOffersAndUpdatesDescription, Resource.Id.special_offers_updates_description);
            view.FindView(ref _optInStatusText, Resource.Id.special_offers_updates_optin_status_text);
            view.FindView(ref _specialOffersAndUpdatesManagePreferencesView, Resource.Id.special_offers_updates_manage_preferences_view);
            view.FindView(ref _specialOffersLatencyMessageView, Resource.Id.special_offers_latency_view);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();
            this.OneWayBind(ViewModel, vm => vm.SpecialOffersAndUpdatesTitleText, v => v._specialOffersAndUpdatesTitle.Text);
            this.OneWayBind(ViewModel, vm => vm.SpecialOffersAndUpdatesDescriptionText, v => v._specialOffersAndUpdatesDescription.Text);
            // The child views receive whole view models rather than text, so the
            // manage-preferences row and the latency message fill in their own content.
            this.OneWayBind(ViewModel, vm => vm.ManagePreferencesSingleElementViewModel, v => v._specialOffersAndUpdatesManagePreferencesView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.SpecialOffersLatencyMessageViewModel, v => v._specialOffersLatencyMessageView.ViewModel);
            // IsVisibleConverter turns the ShowOffersLatencyView flag into the Visibility value
            // the latency message view takes.
            this.OneWayBind(ViewModel, vm => vm.ShowOffersLatencyView, v => v._specialOffersLatencyMessageView.Visibility, new IsVisibleConverter());
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            // This text is assigned directly instead of bound, so it shows StatusDescription only
            // as it stands when this line runs. The formatted result goes to TextFormatted, not
            // Text.
            _optInStatusText.TextFormatted = ViewModel.StatusDescription.ConstructDynamicFontString(null);
        }

        protected override void SetupActions()
        {
            base.SetupActions();
            // Plain assignment, not +=, so any earlier OnManagePreferences handler on the view
            // model is replaced by this view's handler.
            ViewModel.OnManagePreferences = OnManagePreferences;
        }

        private void OnManagePreferences(MarketingSpecialOffers marketingSpecialOffers)
        {
            // The offers object reaches the new activity through the intent built by
            // SpecialOffersActivity.NewIntent, and the activity is started from this view's
            // Context.
            Intent intent = Activities.SpecialOffersActivity.NewIntent(this.Context, marketingSpecialOffers);
            this.Context.StartActivity(intent);
        }
    }
}

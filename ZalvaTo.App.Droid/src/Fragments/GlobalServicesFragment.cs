/*
 * Presents the global services screen: it looks up its views, binds view-model text and commands
 * to them, and opens country search when the view model asks. FindViews fills the fields that
 * SetupBindings and SetupAccessibility then read, so those steps need it to have run first. The
 * search button runs SearchCountriesCommand, and the view model's OnSearchCountries action,
 * assigned here, starts CountrySearchActivity.
 */
using System.Reactive.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Components.Buttons;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Fragments
{
    public class GlobalServicesFragment : BaseFragment<GlobalServicesViewModel>
    {
        public static GlobalServicesFragment NewInstance() => new GlobalServicesFragment();

        protected override bool DisplaysUpArrow => true;
        protected override int FragmentLayout => Resource.Layout.fragment_global_services;

        private ImageView _globalServicesImage;
        private Title2TextView _stayConnected;
        private BodyTextView _stayConnectedOverview;
        private SMAPrimaryButton _searchCountriesButton;
        private Title2TextView _travelOutside;
        private BodyTextView _travelOutsideOverview;
        private Button _servicesCallButton;

        protected override void FindViews(View view)
        {
            base.FindViews(view); 

            // Each call assigns the matching view from the layout to the field passed by ref.
            view.FindView(ref _globalServicesImage, Resource.Id.globalServicesImage);
            view.FindView(ref _stayConnected, Resource.Id.stayConnected);
            view.FindView(ref _stayConnectedOverview, Resource.Id.stayConnectedOverview);
            view.FindView(ref _searchCountriesButton, Resource.Id.searchCountriesButton);
            view.FindView(ref _travelOutside, Resource.Id.travelOutside);
            view.FindView(ref _travelOutsideOverview, Resource.Id.travelOutsideOverview);
            view.FindView(ref _servicesCallButton, Resource.Id.servicesCallButton);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();
            
            // The converter is given the image view already found by FindViews, so this binding
            // needs that field to be set beforehand.
            this.OneWayBind(ViewModel, vm => vm.IllustrationImageName, v => v._globalServicesImage,
                Context, new StringToImageConverter(_globalServicesImage, false));
            
            this.OneWayBind(ViewModel, vm => vm.ConnectWithoutBordersText, v => v._stayConnected.Text);
            this.OneWayBind(ViewModel, vm => vm.StayConnectedOverviewText, v => v._stayConnectedOverview.Text);
            this.OneWayBind(ViewModel, vm => vm.SearchCountriesText, v => v._searchCountriesButton.Text);
            
            // The phone number itself becomes the call button's label, and the same button runs
            // CallServiceCommand.
            this.OneWayBind(ViewModel, vm => vm.GlobalServicesPhoneNumber, v => v._servicesCallButton.Text);

            this.OneWayBind(ViewModel, vm => vm.TravelOutsideText, v => v._travelOutside.Text);
            this.OneWayBind(ViewModel, vm => vm.TravelOutsideOverviewText, v => v._travelOutsideOverview.Text);
            
            this.BindCommand(ViewModel, vm => vm.SearchCountriesCommand, v => v._searchCountriesButton);
            this.BindCommand(ViewModel, vm => vm.CallServiceCommand, v => v._servicesCallButton);
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            // Lets the view model trigger navigation: when it invokes OnSearchCountries, this
            // fragment starts the country search activity.
            ViewModel.OnSearchCountries = ShowCountrySearch;
        }
        
        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();

            // The illustration is left out of the accessibility tree so screen readers skip it.
            _globalServicesImage.ImportantForAccessibility = ImportantForAccessibility.No;
        }

        private void ShowCountrySearch()
        {
            // Uses the fragment's host activity as the context for the new intent.
            var intent = CountrySearchActivity.NewIntent(Activity);
            StartActivity(intent);
        }
    }
}

/*
 * Shows rates for one country. The country id passes from NewInstance through the fragment's
 * argument bundle, is read back in RetrieveArguments and is used by CreateViewModel. FindViews
 * locates the flag image, two rate detail views and a disclaimer label, and SetupBindings pushes
 * view model values one way into them.
 */
using Android.OS;
using ReactiveUI;
using Android.Views;
using Android.Widget;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.App.Droid.Utils;

namespace ZalvaTo.App.Droid.Fragments
{
    public class InternationalRatesFragment : BaseFragment<InternationalRatesViewModel>
    {
        protected override bool DisplaysUpArrow => true;

        string _countryId;
        ImageView _countryFlagImageView;
        InternationalRatesDetailsView _iRatesIldView, _iRatesIroamView;

        Caption1TextView ratesChangeDisclaimerLabel;

        /// <summary>
        /// Reads _countryId, so the id is null unless RetrieveArguments has already run.
        /// </summary>
        protected override InternationalRatesViewModel CreateViewModel() => InternationalRatesViewModel.NewInstance(_countryId);

        public static InternationalRatesFragment NewInstance(string countryId)
        {
            // The bundle key is the field's name, which matches the nameof key RetrieveArguments
            // reads back, so the two stay in step if the field is renamed.
            var args = new Bundle()
                .PutArg(nameof(_countryId), countryId);

            return new InternationalRatesFragment
            {
                Arguments = args,
            };
        }

        protected override int FragmentLayout => Resource.Layout.layout_international_rates;

        protected override void RetrieveArguments()
        {
            base.RetrieveArguments();

            _countryId = Arguments.GetArg<string>(nameof(_countryId));
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _countryFlagImageView, Resource.Id.country_flag_image_view);
            view.FindView(ref _iRatesIldView, Resource.Id.iRatesIldView);
            view.FindView(ref _iRatesIroamView, Resource.Id.iRatesIroamView);
            view.FindView(ref ratesChangeDisclaimerLabel, Resource.Id.disclaimer_label);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            // The converter is built from _countryFlagImageView and ViewModel.ImageManager, so
            // FindViews must have set the image view and ViewModel must be non-null by this point.
            this.OneWayBind(ViewModel, vm => vm.ImageUrl, v => v._countryFlagImageView, new UrlToImageConverter(_countryFlagImageView, ViewModel.ImageManager));
            // Each detail view gets its own view model, so the two views of the same type show
            // separate data.
            this.OneWayBind(ViewModel, vm => vm.IldRatesDetailsViewModel, v => v._iRatesIldView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.IRoamRatesDetailsViewModel, v => v._iRatesIroamView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.RatesChangeDisclaimerText, v => v.ratesChangeDisclaimerLabel.Text);
        }
    }
}

/*
 * List cell for one country that shows its name and an image loaded from a URL name, with both
 * bound one way from a CountryCellViewModel. The image is visible only according to the view
 * model's validity flag. A tap anywhere on the cell runs the view model's OnCountrySelected
 * action. For accessibility the cell is a single node, and its image and title are hidden as
 * separate items.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Views;
using System;

namespace ZalvaTo.App.Droid.Views
{
    public class CountryCellView : BaseLinearLayout<CountryCellViewModel>
    {
        BodyTextView _countryTitle;
        ImageView _countryImage;
        /// <summary>
        /// This holds the handler returned by AddTapHandler so that it can be passed back in on the
        /// next SetupActions call.
        /// </summary>
        EventHandler _countryCellHandler;

        public CountryCellView(Context context):
            this(context, null)
        { }
        public CountryCellView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var inflater = LayoutInflater.From(context);
            inflater.Inflate(Resource.Layout.country_cell_view, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref _countryTitle, Resource.Id.country_cell_title);
            view.FindView(ref _countryImage, Resource.Id.country_cell_image);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();
            this.OneWayBind(ViewModel, vm => vm.CountryName, v => v._countryTitle.Text);
            // The converter is built with ViewModel.ImageManager, so ViewModel must already be
            // non-null when bindings are set up, or this line throws.
            this.OneWayBind(ViewModel, vm => vm.CountryImageURLName, v => v._countryImage, new UrlToImageConverter(_countryImage,ViewModel.ImageManager));
            // The validity flag, not the URL itself, controls the image's Visibility through
            // IsInvisibleConverter.
            this.OneWayBind(ViewModel, vm => vm.CountryImageURLIsValid, v => v._countryImage.Visibility, new IsInvisibleConverter());
        }

        protected override void SetupActions()
        {
            base.SetupActions();
            // The previous handler goes in and the returned one is stored, so repeated setup
            // always works from the last handler.
            _countryCellHandler = this.AddTapHandler(ViewModel.OnCountrySelected, _countryCellHandler);
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();
            // The whole cell is announced as one item, while the image and title are kept from
            // being read separately.
            this.ImportantForAccessibility = ImportantForAccessibility.Yes;
            _countryImage.ImportantForAccessibility = ImportantForAccessibility.No;
            _countryTitle.ImportantForAccessibility = ImportantForAccessibility.No;
        }
    }
}

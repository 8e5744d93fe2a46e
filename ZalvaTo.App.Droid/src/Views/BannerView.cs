/*
 * Shows a banner driven by a BannerViewModel. The constructor inflates the banner layout into this
 * LinearLayout, and assigning a view model makes the base class run FindViews, SetupBindings,
 * SetupControls and SetupAccessibility in that order. Bindings push severity colour, icon,
 * visibility flags and call-to-action texts from the view model into the child views, and wire the
 * link and button commands. SetupControls then sets the message text once, bolding the title for
 * outage categories. Screen readers hear the message container's bound description instead of its
 * parts.
 */
using System.Reactive.Disposables;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Helpers;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
    public class BannerView : BaseLinearLayout<BannerViewModel>
    {
        /// <summary>
        /// The message text is not bound; SetupControls sets it from the view model only when a
        /// view model is assigned.
        /// </summary>
        public Caption1TextView _bannerMessage;
        LinearLayout _bannerMessageContainer;
        View _bannerHeader;
        ImageView _bannerAlertIcon;
        LinkTextView _ctaTextView;
        LinearLayout _ctaButtonContainer;
        Button _ctaButton;
        ImageView _chevronImage;

        public BannerView(Context context) : this(context, null)
        {
        }
        
        public BannerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // The layout is inflated with this view as root, so FindViews(this) in the base
            // ViewModel setter finds these child ids.
            LayoutInflater.From(context).Inflate(Resource.Layout.error_banner, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            // Each call fills the referenced field with the child of that id; the fields must be
            // set before SetupBindings, because the converters built there receive these field
            // values.
            view.FindView(ref _bannerMessageContainer, Resource.Id.BannerMessageContainer);
            view.FindView(ref _bannerMessage, Resource.Id.BannerMessage);
            view.FindView(ref _bannerHeader, Resource.Id.BannerHeader);
            view.FindView(ref _bannerAlertIcon, Resource.Id.BannerAlertIcon);
            view.FindView(ref _ctaTextView, Resource.Id.CTALinkText);
            view.FindView(ref _ctaButtonContainer, Resource.Id.CTAButtonContainer);
            view.FindView(ref _ctaButton, Resource.Id.CTAButton);
            view.FindView(ref _chevronImage, Resource.Id.Chevron);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.BindCommand(ViewModel, vm => vm.LinkCommand, view => view._ctaTextView);

            // Only this command binding is added to the view model's LocalDisposables, which the
            // base class then adds to the parent's disposables.
            this.BindCommand(ViewModel, vm => vm.ButtonCommand, view => view._ctaButton)
                .DisposeWith(ViewModel?.LocalDisposables);

            // The converter is given the header view itself, which it receives alongside the
            // Severity value.
            this.OneWayBind(ViewModel, vm => vm.Severity, view => view._bannerHeader, null, new SeverityBackgroundColorConverter(_bannerHeader));

            this.OneWayBind(ViewModel, vm => vm.BannerImageName, view => view._bannerAlertIcon, Context, new StringToImageConverter(_bannerAlertIcon, true));

            // IsVisibleConverter maps each bool flag to an Android visibility for the whole
            // banner, the link text and the button container.
            this.OneWayBind(ViewModel, vm => vm.IsVisible, view => view.Visibility, null, new IsVisibleConverter());

            this.OneWayBind(ViewModel, vm => vm.HasCTA, view => view._ctaTextView.Visibility, null, new IsVisibleConverter());

            this.OneWayBind(ViewModel, vm => vm.HasButton, view => view._ctaButtonContainer.Visibility, null, new IsVisibleConverter());

            this.OneWayBind(ViewModel, vm => vm.CTALinkText, view => view._ctaTextView.LinkText);

            this.OneWayBind(ViewModel, vm => vm.CTAButtonText, view => view._ctaButton.Text);

            // The container gets the text that screen readers announce, as set up in
            // SetupAccessibility.
            this.OneWayBind(ViewModel, vm => vm.BannerAccessibilityText, view => view._bannerMessageContainer.ContentDescription);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            ThemeUtil.SetThemeBasedTextColor(_bannerMessage, ColorResources.BannerTextColor);

            // Without a button, the message container gets a 24dp bottom margin converted to
            // pixels; with a button, the layout's own margin is kept.
            if (!ViewModel.HasButton)
            {
                var bannerLayoutParms = (ViewGroup.MarginLayoutParams) _bannerMessageContainer.LayoutParameters;
                bannerLayoutParms.SetMargins(0, 0, 0, PixelsUtil.DpToPx(24));
            }
            
            // Only for the two outage categories is the title prefixed and bolded. For example,
            // Title "Outage" and Message "Lines down" give "Outage: Lines down" with the span 0 to
            // 6 bolding characters 0–5, so the colon and the message stay regular.
            if (ViewModel.BannerAlertCategoryType == BannerAlertCategoryType.HomeOutage ||
                ViewModel.BannerAlertCategoryType == BannerAlertCategoryType.Outage)
            {
                var boldTitle = new SpannableString($"{ViewModel.Title}: {ViewModel.Message}");
                boldTitle.SetSpan(new StyleSpan(TypefaceStyle.Bold), 0, ViewModel.Title.Length, SpanTypes.InclusiveInclusive);
                _bannerMessage.TextFormatted = boldTitle;
            }
            else
            {
                _bannerMessage.Text = ViewModel.Message;
            }
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();
            
            // The message and icon are excluded and the container is included, so the container's
            // bound content description is read as one unit.
            _bannerMessage.ImportantForAccessibility = ImportantForAccessibility.No;
            _bannerAlertIcon.ImportantForAccessibility = ImportantForAccessibility.No;
            _bannerMessageContainer.ImportantForAccessibility = ImportantForAccessibility.Yes;
        }
    }
}

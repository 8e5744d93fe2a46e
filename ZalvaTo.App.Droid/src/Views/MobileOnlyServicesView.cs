/*
 * Shows a row of mobile-only service lines, their cost and an info icon, filled from a
 * MobileOnlyServicesViewModel through ReactiveUI bindings. The constructor inflates the layout,
 * and FindViews stores its child widgets in fields. SetupBindings, SetupAccessibility and
 * SetupActions all use those fields, so they depend on FindViews having run first. SetupActions
 * gives the view model a callback that moves screen-reader focus back to the info icon.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Content.Res;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ReactiveUI;

namespace ZalvaTo.App.Droid.Views
{
    public class MobileOnlyServicesView : BaseLinearLayout<MobileOnlyServicesViewModel>
    {
        private RelativeLayout _mobileServiceLayout;
        private BodyTextView _mobileServiceLinesText;
        private ImageView _mobileServiceLineToolTipImageView;
        private BodyTextView _mobileServiceCostText;

        public MobileOnlyServicesView(Context context)
            : this(context, null)
        {
        }

        public MobileOnlyServicesView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            // Inflating with this view as the root attaches the layout's children here, which is
            // where FindViews later looks them up.
            LayoutInflater.From(context).Inflate(Resource.Layout.MobileOnlyServicesView, this);
        }

        protected override void FindViews(View view)
        {
            view.FindView(ref _mobileServiceLinesText, Resource.Id.mobile_service_lines_text);
            view.FindView(ref _mobileServiceLineToolTipImageView, Resource.Id.mobile_service_lines_text_infoimage);
            view.FindView(ref _mobileServiceCostText, Resource.Id.mobile_service_cost_text);
            view.FindView(ref _mobileServiceLayout, Resource.Id.mobile_service_lines_layout);

        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.MobileOnlyServiceText, v => v._mobileServiceLinesText.Text);
            // The converter is given the icon view itself, so the image string is turned into the
            // icon's picture rather than set as text.
            this.OneWayBind(ViewModel, vm => vm.MobileOnlyServiceToolTipImage, v => v._mobileServiceLineToolTipImageView, Context, new StringToImageConverter(_mobileServiceLineToolTipImageView, false));
            this.OneWayBind(ViewModel, vm => vm.MobileOnlyServiceCost, v => v._mobileServiceCostText.Text);
            // Tapping the info icon runs ShowMobileServiceInfo.
            this.BindCommand(ViewModel, vm => vm.ShowMobileServiceInfo, v => v._mobileServiceLineToolTipImageView);
            this.OneWayBind(ViewModel, vm => vm.AccessibilityText, v => v._mobileServiceLayout.ContentDescription);
            this.OneWayBind(ViewModel, vm => vm.ToolTipAccessibilityText, v => v._mobileServiceLineToolTipImageView.ContentDescription);
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();
            // Both views are marked important so screen readers announce the ContentDescription
            // values bound in SetupBindings.
            _mobileServiceLayout.ImportantForAccessibility = ImportantForAccessibility.Yes;
            _mobileServiceLineToolTipImageView.ImportantForAccessibility = ImportantForAccessibility.Yes;
        }

        protected override void SetupActions()
        {
            base.SetupActions();
            // ViewModel must be set by now. The callback refers to the icon field, so it focuses
            // whatever view FindViews stored there.
            ViewModel.ReturnFocusToButton = new Action(() => {
                AccessibilityUtil.Focus(_mobileServiceLineToolTipImageView, true, 2000);
            });
        }
    }
}

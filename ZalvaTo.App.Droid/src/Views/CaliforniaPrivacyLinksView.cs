/*
 * Shows two California privacy links. It inflates its layout into itself, finds the two link text
 * views, then binds each link's text one way from the view model and binds each link view to the
 * matching view-model command. The bindings read the fields that FindViews sets, so those lookups
 * must finish before SetupBindings runs.
 */
using System.Reactive.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
    public class CaliforniaPrivacyLinksView : BaseLinearLayout<CaliforniaPolicyLinksViewModel>
    {
        private LinkTextView _viewCaliConsumerPrivacyRightTextView, _viewCaliConsumerDoNotSellTextView;
        
        public CaliforniaPrivacyLinksView(Context context) : this(context, null)
        {}
        public CaliforniaPrivacyLinksView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Passing this as the root attaches the inflated layout's children directly to this
            // layout.
            var view = LayoutInflater.From(context)
                .Inflate(Resource.Layout.view_california_privacy_links, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);
 
            this.FindView(ref _viewCaliConsumerPrivacyRightTextView, Resource.Id.viewCaliConsumerPrivacyRightLinkTextView);
            this.FindView(ref _viewCaliConsumerDoNotSellTextView, Resource.Id.viewCaliConsumerDoNotSellLinkTextView);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();
            
            this.OneWayBind(ViewModel, vm=> vm.ViewCaliConsumerPrivacyRightText, v => v._viewCaliConsumerPrivacyRightTextView.LinkText);
            this.OneWayBind(ViewModel, vm=> vm.ViewCaliConsumerDoNotSellText, v => v._viewCaliConsumerDoNotSellTextView.LinkText);
            // Each command is bound to its link view, so activating that link runs the view-model
            // command.
            this.BindCommand(ViewModel, vm => vm.ViewCaliConsumerPrivacyRightsCommand, v => v._viewCaliConsumerPrivacyRightTextView);
            this.BindCommand(ViewModel, vm => vm.ViewCaliConsumerDoNotSellPICommand, v => v._viewCaliConsumerDoNotSellTextView);
        }
    }
}

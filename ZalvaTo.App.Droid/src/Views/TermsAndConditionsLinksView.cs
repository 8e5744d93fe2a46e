/*
 * Shows two link texts, one for terms and conditions and one for the privacy policy. The layout is
 * inflated into the view itself, FindViews locates both link views, and SetupBindings binds each
 * one's LinkText to a view-model string and its tap to a view-model command. The bindings read the
 * fields set in FindViews, so they rely on that lookup having run first.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ReactiveUI;
using System.Reactive.Disposables;

namespace ZalvaTo.App.Droid.Views
{
    public class TermsAndConditionsLinksView : BaseLinearLayout<TermsAndConditionsLinksViewModel>
    {
        /// <summary>
        /// Instances created in code pass null attributes on to the constructor used for XML
        /// inflation.
        /// </summary>
        public TermsAndConditionsLinksView(Context context) : this(context, null)
        {
        }

        public TermsAndConditionsLinksView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Passing this as the root attaches the inflated children directly to this layout.
            var view = LayoutInflater.From(context).Inflate(Resource.Layout.TermsAndConditionsLinksView, this);
        }

        private LinkTextView _viewPrivacyPolicyTextView;
        private LinkTextView _viewTermsAndConditionsTextView;

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            this.FindView(ref _viewTermsAndConditionsTextView, Resource.Id.ViewTermsAndConditionsTextView);
            this.FindView(ref _viewPrivacyPolicyTextView, Resource.Id.ViewPrivacyPolicyTextView);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.ViewTermsAndConditionsText, v => v._viewTermsAndConditionsTextView.LinkText);
            this.OneWayBind(ViewModel, vm => vm.ViewPrivacyPolicyText, v => v._viewPrivacyPolicyTextView.LinkText);

            this.BindCommand(ViewModel, vm => vm.ViewTermsAndConditionsCommand, v => v._viewTermsAndConditionsTextView);
            this.BindCommand(ViewModel, vm => vm.ViewPrivacyPolicyCommand, v => v._viewPrivacyPolicyTextView);
        }
    }
}

/*
 * Builds the protection plan section by inflating the protection_plan_view layout into this linear
 * layout, looking up four child views by resource id and binding them one-way to a
 * ProtectionPlanViewModel. The bindings read the fields that FindViews fills, and the NotInsured
 * flag controls the visibility of both the link and the details row.
 */
using System.Reactive.Disposables;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using ReactiveUI;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
    /// <summary>
    /// Represents the protection plan section
    /// </summary>
    public class ProtectionPlanView : BaseLinearLayout<ProtectionPlanViewModel>
    {
        private Title2TextView _protectionPlanTitle;
        private BodyTextView _protectionPlanDescription;
        private SingleElementView _protectionPlanViewDetailsNavigation;
        private LinkTextView _protectionPlanLinkTextView;

        /// <inheritdoc />
        [Preserve]
        public ProtectionPlanView(Context context)
            : this(context, null)
        {
        }

        /// <inheritdoc />
        public ProtectionPlanView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            // Passing this as the root attaches the inflated children directly to this layout.
            LayoutInflater.From(context).Inflate(Resource.Layout.protection_plan_view, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            // Each FindView call stores the matching child in its field by reference, so the
            // bindings below can reach it.
            view.FindView(ref _protectionPlanTitle, Resource.Id.protectionPlanTitle);
            view.FindView(ref _protectionPlanDescription, Resource.Id.protectionPlanDescription);
            view.FindView(ref _protectionPlanLinkTextView, Resource.Id.protectionPlanLinkTextView);
            // The details navigation view is found under the protectionPlanViewDetailsSech id,
            // whose name differs from the field's.
            view.FindView(ref _protectionPlanViewDetailsNavigation, Resource.Id.protectionPlanViewDetailsSech);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.Title, v => v._protectionPlanTitle.Text);
            this.OneWayBind(ViewModel, vm => vm.Description, v => v._protectionPlanDescription.Text);
            this.OneWayBind(ViewModel, vm => vm.LinkText, v => v._protectionPlanLinkTextView.LinkText);

            // NotInsured feeds two visibility bindings through different converters, so the link
            // and the details row both change when that one flag changes.
            this.OneWayBind(ViewModel, vm => vm.NotInsured, v => v._protectionPlanLinkTextView.Visibility, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.ViewDetailsSingleElementViewModel, v => v._protectionPlanViewDetailsNavigation.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.NotInsured, v => v._protectionPlanViewDetailsNavigation.Visibility, new IsGoneConverter());

            // The command binding is added to the view model's LocalDisposables so that it is
            // disposed along with them.
            this.BindCommand(ViewModel, vm => vm.NoSMPPLearnMoreCommand, v => v._protectionPlanLinkTextView)
                .DisposeWith(ViewModel?.LocalDisposables);
        }
    }
}

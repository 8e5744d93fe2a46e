/*
 * Shows an insurance plan section on Android by inflating a layout into this linear layout and
 * overriding the base class's setup hooks. FindViews stores the child views in fields.
 * SetupBindings pushes the view model's texts and Has* flags into those views and wires the claim
 * link to a command. SetupControls fills a container with one description view per child view
 * model, so it reads the fields and the ViewModel set earlier.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
    public class InsurancePlanSectionView : BaseLinearLayout<InsurancePlanViewModel>
    {
        private Title1TextView _title;
        private Title2TextView _minorTitle;
        private LinearLayout _contentContainer;
        private Caption1TextView _disclaimerFineContent;
        private LinkTextView _claimLink;

        public InsurancePlanSectionView(Context context)
            : this(context, null)
        {
        }

        public InsurancePlanSectionView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            // Passing this as the root attaches the inflated views as children of this layout,
            // which FindViews then searches by id.
            LayoutInflater.From(context).Inflate(Resource.Layout.insurance_plan_section_view, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            ViewExtensions.FindView(view, ref _title, Resource.Id.insurancePlanSectionViewTitle);
            ViewExtensions.FindView(view, ref _minorTitle, Resource.Id.insurancePlanSectionViewMinorTitle);
            ViewExtensions.FindView(view, ref _contentContainer, Resource.Id.insurancePlanSectionViewContainer);
            ViewExtensions.FindView(view, ref _disclaimerFineContent, Resource.Id.insurancePlanSectionViewFooterFineContent);
            ViewExtensions.FindView(view, ref _claimLink, Resource.Id.insurancePlanSectionViewFooterClaimLink);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();
            this.OneWayBind(ViewModel, vm => vm.Title, v => v._title.Text);
            this.OneWayBind(ViewModel, vm => vm.MinorTitle, v => v._minorTitle.Text);
            this.OneWayBind(ViewModel, vm => vm.FineContent, v => v._disclaimerFineContent.Text);
            this.OneWayBind(ViewModel, vm => vm.FileOrTrackAClaimLinkText, v => v._claimLink.LinkText);
            // The converter turns each Has* flag into a Visibility value, so a section part can be
            // hidden when its flag is false.
            this.OneWayBind(ViewModel, vm => vm.HasTitle, v => v._title.Visibility, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.HasMinorTitle, v => v._minorTitle.Visibility, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.HasFineContent, v => v._disclaimerFineContent.Visibility, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.HasUrl, v => v._claimLink.Visibility, new IsVisibleConverter());
            // Tapping the claim link runs LinkCommand.
            this.BindCommand(ViewModel, vm => vm.LinkCommand, v => v._claimLink);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            // Description views are built once from the current collection rather than bound, so
            // ViewModel must already be set here or the loop throws.
            PopulateContentContainer();
        }

        private void PopulateContentContainer()
        {
            // remove all children just to be safe
            this._contentContainer.ClearSubViews();

            // Add in views for each child view model
            foreach (var child in ViewModel.DescriptionViewModels)
            {
                // Each child view model gets its own view, added in the collection's order.
                View childView = new InsurancePlanDetailDescriptionView(Context)
                {
                    ViewModel = child
                };
                _contentContainer.AddView(childView);
            }
        }
    }
}

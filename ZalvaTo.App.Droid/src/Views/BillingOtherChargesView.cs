/*
 * Lists the account lines of other charges as expandable sections, and fills a section with a
 * details view when asked. SetupControls creates one ExpandableView per account line view model.
 * It keeps each one in a list indexed by position and in a dictionary keyed by its view model.
 * SetupActions hands two callbacks to the view model: one asks for details by position, the other
 * asks for focus by view model. The view answers by replacing a section's content or by scrolling
 * to that section.
 */
using Android.Content;
using Android.Views;
using Android.Util;
using ReactiveUI;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.Models;
using System.Collections.Generic;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using Android.Widget;

namespace ZalvaTo.App.Droid.Views
{
    public class BillingOtherChargesView : BaseLinearLayout<BillingOtherChargesViewModel>
    {
        Title2TextView _otherDetailsTitle;
        LinearLayout _otherDetailsLayout;

        /// <summary>
        /// Relative distance scrolled in OnUpdateFocus before the absolute scroll to the section's
        /// top.
        /// </summary>
        const int _UpdateScreenScrollDist = 1;

        LinearLayout BillingOtherChargesContainer;

        /// <summary>
        /// Indexed by the position given to ShowAccountLineDetails, so its order must match
        /// AccountLineViewModels.
        /// </summary>
        List<ExpandableView> _accountLineExpandableViews = new List<ExpandableView>();

        Dictionary<ExpandableViewModel, ExpandableView> ExpandableSection = new Dictionary<ExpandableViewModel, ExpandableView>();

        public BillingOtherChargesView(Context context) : this(context, null)
        {

        }

        public BillingOtherChargesView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            LayoutInflater.From(context).Inflate(Resource.Layout.billing_other_charges_view, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _otherDetailsTitle, Resource.Id.billing_other_charges_other_details_title);
            view.FindView(ref _otherDetailsLayout, Resource.Id.billing_other_charges_other_details_view_layout);
            view.FindView(ref BillingOtherChargesContainer, Resource.Id.billing_other_charges_container);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.TitleText, v => v._otherDetailsTitle.Text);
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            ViewModel.OnDisplayAccountLineDetails = ShowAccountLineDetails;
            ViewModel.OnUpdateFocus = OnUpdateFocus;
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            ExpandableSection?.Clear();
            foreach (var viewModel in ViewModel.AccountLineViewModels)
            {
                var currentView = new ExpandableView(Context) { ViewModel = viewModel };
                _accountLineExpandableViews.Add(currentView);
                _otherDetailsLayout.AddView(currentView);
                // Dictionary.Add throws ArgumentException if the same view model appears twice in
                // AccountLineViewModels.
                ExpandableSection.Add(viewModel, currentView);
            }
        }

        void ShowAccountLineDetails(int position, BillingOtherChargesDetailsViewModel detailsViewModel)
        {
            // For example, position 2 picks the third section created in SetupControls; a position
            // past the end throws ArgumentOutOfRangeException.
            var currentView = _accountLineExpandableViews[position];
            // Emptied before the null check, so a null details view model leaves the section with
            // no content rather than the previous details.
            currentView.ClearElements();

            if (detailsViewModel == null)
                return;

            var detailsView = new BillingOtherChargesDetailsView(Context) { ViewModel = detailsViewModel };
            currentView.AddElement(detailsView);
        }

        void OnUpdateFocus(ExpandableViewModel expandableViewModel)
        {
            // A view model with no section here gives null, and no scrolling happens.
            var view = ExpandableSection.GetValue(expandableViewModel);
            if (view == null)
                return;

            ViewModel.ScrollHandler?.ScrollBy(_UpdateScreenScrollDist);
            // Top is the section's offset within its parent layout; both scroll calls are skipped
            // when ScrollHandler is null.
            ViewModel.ScrollHandler?.ScrollTo(view.Top);
        }
    }
}

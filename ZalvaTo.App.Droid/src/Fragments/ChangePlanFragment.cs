/*
 * Shows the change-plan screen for one line. The line id and next cycle start date travel in the
 * fragment arguments, and RetrieveArguments restores them before the view model is built from
 * them. Bindings push the title, the how-it-works text and the plan options into the views. The
 * how-to sections are built as one ExpandableView per view model, kept both in a list and in a
 * linear layout. The view model then drives those sections through two callbacks: one rebuilds all
 * sections when data changes, and one fills a single section by its position.
 */
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace ZalvaTo.App.Droid.Fragments
{
    public class ChangePlanFragment : BaseFragment<ChangePlanViewModel>
    {
        private string _lineId;
        private DateTime _nextCycleStartDate;

        /// <summary>
        /// Holds the expandable views in the same order as HowToExpandableViewModelsList, so a
        /// position from the view model indexes straight into this list.
        /// </summary>
        private List<ExpandableView> _howToExpandableViews = new List<ExpandableView>();
        private Title2TextView _howItWorksTextView;
        private PlanOptionsView _planOptionsView;
        private LinearLayout _howItWorksLinearLayout;

        protected override int FragmentLayout => Resource.Layout.fragment_change_plan;
        protected override bool DisplaysUpArrow => true;

        public static ChangePlanFragment NewInstance(string lineId, DateTime nextCycleStartDate)
        {
            var bundle = new Bundle()
                .PutArg(nameof(_lineId), lineId)
                .PutArg(nameof(_nextCycleStartDate), nextCycleStartDate);

            return new ChangePlanFragment { Arguments = bundle };
        }
        /// <summary>
        /// Depends on _lineId and _nextCycleStartDate, so RetrieveArguments must have filled them
        /// before the view model is created.
        /// </summary>
        protected override ChangePlanViewModel CreateViewModel() => ChangePlanViewModel.NewInstance(_lineId, _nextCycleStartDate);
        protected override void RetrieveArguments()
        {
            _lineId = Arguments.GetArg<string>(nameof(_lineId));
            _nextCycleStartDate = Arguments.GetArg<DateTime>(nameof(_nextCycleStartDate));
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _howItWorksTextView, Resource.Id.how_it_works_text_view);
            view.FindView(ref _planOptionsView, Resource.Id.planOptionsView);
            view.FindView(ref _howItWorksLinearLayout, Resource.Id.how_it_works_linear_layout);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.Title, v => v.Title);

            this.OneWayBind(ViewModel, vm => vm.HowItWorksText, v => v._howItWorksTextView.Text);

            this.OneWayBind(ViewModel, vm => vm.PlanOptionsViewModel, v => v._planOptionsView.ViewModel);
        }

        protected override void SetupActions()
        {
            base.SetupActions();
            // The view model calls back into this fragment to fill one section or to rebuild every
            // section after its data changes.
            ViewModel.OnDisplayHowToSectionExpandableView = ShowHowToSectionsExpandableView;
            ViewModel.OnDataUpdated = SetupExpandableViews;
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);
            // Builds the sections for whatever list the view model already holds when the view is
            // first set up.
            SetupExpandableViews();
        }

        private void SetupExpandableViews()
        {
            // A null list returns early, before the clears below, so any sections already shown
            // stay in place.
            if (ViewModel.HowToExpandableViewModelsList == null) { return; };
            // Clearing the list and the layout together keeps them in step, so a rebuild replaces
            // the sections instead of adding to them.
            _howToExpandableViews?.Clear();
            _howItWorksLinearLayout?.ClearSubViews();
            foreach (var expandableViewModel in ViewModel.HowToExpandableViewModelsList)
            {
                // The layout holds the view on the Java side and the list keeps the managed
                // wrapper for later section updates.
                var expandableView = new ExpandableView(Context)
                {
                    ViewModel = expandableViewModel,
                };
                _howToExpandableViews.Add(expandableView);
                _howItWorksLinearLayout.AddView(expandableView);
            };
        }

        private void ShowHowToSectionsExpandableView(int position, DetailsSectionViewModel detailsViewModel)
        {
            // The position must fall inside the list built by SetupExpandableViews; for example,
            // position 2 means the third how-to section.
            var expandableView = _howToExpandableViews[position];
            // The section is emptied first, so each call replaces its contents rather than
            // appending to them.
            expandableView.ClearElements();

            // A null details model leaves the section expanded but empty.
            if (detailsViewModel != null)
            {
                var detailsView = new HowToDetailsSectionView(Context)
                {
                    ViewModel = detailsViewModel,
                };

                expandableView.AddElement(detailsView);
            }
        }
    }
}

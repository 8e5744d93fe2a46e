/*
 * Shows a "how it works" section made of a title and a vertical stack of expandable views, one per
 * view model in the section view model's list, added in list order. The view model gets a
 * callback, set in SetupActions, that it calls with a position and a details view model. The view
 * then refills the expandable view at that index. The _howToExpandableViews list and the layout's
 * children are rebuilt together, so a position from the view model maps to the same on-screen
 * entry.
 */
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
    public class SwitchPlanHowItWorksSectionView : BaseLinearLayout<SwitchPlanHowItWorksSectionViewModel>
    {
        #region Private Members

        private Title2TextView _howItWorksTitle;
        private LinearLayout _howItworksLayout;
        /// <summary>
        /// Kept in the same order as the children added to _howItworksLayout, so an index given by
        /// the view model selects the matching entry.
        /// </summary>
        private List<ExpandableView> _howToExpandableViews = new List<ExpandableView>();
        #endregion

        #region Constructors
        public SwitchPlanHowItWorksSectionView(Context context) : this(context, null)
        {
            
        }

        public SwitchPlanHowItWorksSectionView(Context context, IAttributeSet attrs) : base(context, attrs) {
            LayoutInflater
               .From(context)
               .Inflate(Resource.Layout.switch_plan_how_it_works_section_view, this);
        }
        #endregion

        #region BaseView Overrides
        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref _howItWorksTitle, Resource.Id.switch_plan_how_it_works_section_view_title);
            view.FindView(ref _howItworksLayout, Resource.Id.switch_plan_how_it_works_section_view_how_it_works);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.HowItWorksText, v => v._howItWorksTitle.Text);
        }

        protected override void SetupActions()
        {
            base.SetupActions();
            // A plain assignment, so it replaces any handler set before; the view model can reach
            // only this one view.
            ViewModel.OnDisplayHowToSectionExpandableView = ShowHowToSectionsExpandableView;
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            SetupExpandableViews();
        }
        #endregion

        #region Setup
        private void SetupExpandableViews()
        {

            // With a null list, this returns before clearing, so any existing entries and children
            // stay as they were.
            if (ViewModel.HowToExpandableViewModelsList == null) { return; }

            // Both the list and the layout are cleared before rebuilding, so running setup again
            // does not duplicate entries or shift indexes out of step.
            _howToExpandableViews?.Clear();
            _howItworksLayout?.ClearSubViews();
            
            foreach (var expandableViewModel in ViewModel.HowToExpandableViewModelsList)
            {
                var expandableView = new ExpandableView(Context)
                {
                    ViewModel = expandableViewModel
                };
                _howToExpandableViews?.Add(expandableView);
                _howItworksLayout?.AddView(expandableView);
            }
        }
        #endregion

        #region Actions
        private void ShowHowToSectionsExpandableView(int position, DetailsSectionViewModel detailsViewModel)
        {
            // The position must be within the built list; with three entries, position 3 throws
            // ArgumentOutOfRangeException from the List indexer.
            var expandableView = _howToExpandableViews[position];
            // Clearing first means a null details view model leaves the entry empty instead of
            // keeping old content.
            expandableView.ClearElements();

            if (detailsViewModel != null)
            {
                expandableView.AddElement(new HowToDetailsSectionView(Context)
                {
                    ViewModel = detailsViewModel
                });
            }
        }
        #endregion 
    }
}

/*
 * Stacks one plan information view per plan view model in a container, with a divider between
 * neighbours.
 */
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
    public class PlanOptionsView : BaseLinearLayout<PlanOptionsViewModel>
    {
        private LinearLayout _planInformationContainer;

        public PlanOptionsView(Context context) : this(context, null) { }

        public PlanOptionsView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            View.Inflate(context, Resource.Layout.view_plan_options, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref _planInformationContainer, Resource.Id.plan_information_container);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // The stack is built from PlanInformationViewModels as it stands when controls are set
            // up. No binding here follows later changes.
            BuildPlanOptionsStackView();
        }

        private void BuildPlanOptionsStackView()
        {
            // Clearing first means a repeat build replaces the stack instead of appending to it.
            _planInformationContainer.ClearSubViews();
            foreach (var viewModel in ViewModel.PlanInformationViewModels)
            {
                var view = new PlanInformationView(this.Context)
                {
                    ViewModel = viewModel
                };
                _planInformationContainer.AddView(view);
                // Only the last view model skips the divider. Three view models give view,
                // divider, view, divider, view, five children in all, and an empty list leaves the
                // container empty.
                if (ViewModel.PlanInformationViewModels.LastOrDefault() != viewModel)
                {
                    _planInformationContainer.AddDivider(this.Context, DividerType.FullDivider);
                }
            }
        }
    }
}

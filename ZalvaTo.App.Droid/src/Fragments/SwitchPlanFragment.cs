/*
 * Shows the screen for switching a line to a chosen plan type. The line id and plan type go from
 * NewInstance through the arguments bundle to RetrieveArguments and then into the
 * SwitchPlanViewModel constructor, so arguments must be read before the view model exists. Two
 * child views get their sub view models through one-way bindings. The view model closes the screen
 * through the OnDismiss callback, which finishes the host activity.
 */
using ReactiveUI;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Fragments
{
    public class SwitchPlanFragment : BaseFragment<SwitchPlanViewModel>
    {
        private SelectedPlanView _selectedPlanView;
        private SwitchPlanHowItWorksSectionView _howItWorksSectionView;

        private string _lineId;
        private PlanType _selectedPlanType;

        protected override bool DisplaysUpArrow => true;

        public static SwitchPlanFragment NewInstance(string lineId, PlanType selectedPlanType)
        {
            var bundle = new Android.OS.Bundle();

            // The keys must match those read in RetrieveArguments; a mismatch leaves _lineId null
            // and _selectedPlanType at its default.
            bundle.PutArg("_lineId", lineId);
            bundle.PutArg("_selectedPlanType", selectedPlanType);

            return new SwitchPlanFragment() { Arguments = bundle };
        }

        protected override int FragmentLayout => Resource.Layout.fragment_streaming_plan_switch;

        protected override void FindViews(Android.Views.View view)
        {
            base.FindViews(view);

            view.FindView(ref _selectedPlanView, Resource.Id.selected_plan_view);
            view.FindView(ref _howItWorksSectionView, Resource.Id.how_it_works_section);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.SelectedPlanViewModel, v => v._selectedPlanView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.HowItWorksSectionViewModel, v => v._howItWorksSectionView.ViewModel);
        }

        protected override void RetrieveArguments()
        {
            base.RetrieveArguments();

            _lineId = Arguments.GetArg<string>("_lineId");
            _selectedPlanType = Arguments.GetArg<PlanType>("_selectedPlanType");
        }

        protected override SwitchPlanViewModel CreateViewModel()
        {
            // Built directly with the two stored arguments rather than through a factory method.
            return new SwitchPlanViewModel(_lineId, _selectedPlanType);
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            // The view model triggers the dismissal itself, which ends the whole host activity
            // rather than just this fragment.
            ViewModel.OnDismiss = DismissPage;
        }

        private void DismissPage()
        {
            // Activity is null once the fragment is detached, so in that case the call is skipped
            // instead of throwing.
            Activity?.Finish();
        }
    }
}

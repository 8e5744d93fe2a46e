/*
 * Shows a plan's details as a stack of DetailsSectionView rows plus two links, learn more and view
 * disclosures. The plan type and name go in through the fragment arguments and are passed to the
 * view model factory. ReactiveUI bindings keep the link texts, the visibility of the disclosures
 * link and both link commands in step with the view model. The section rows are rebuilt in
 * BuildSections each time the view model calls OnDataUpdated.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Fragments
{
    public class PlanDetailsFragment : BaseFragment<PlanDetailsViewModel>
    {
        private LinearLayout _sectionsView;
        private LinkTextView _learnMoreButton;
        private LinkTextView _viewDisclosuresButton;
        private PlanType _planType;
        private string _planName;

        public static PlanDetailsFragment NewInstance(PlanType planType, string planName)
        {
            // Both keys come from the field names through nameof, and RetrieveArguments reads them
            // the same way.
            var args = new Bundle()
                .PutArg(nameof(_planType), planType)
                .PutArg(nameof(_planName), planName);

            return new PlanDetailsFragment { Arguments = args };
        }

        /// <summary>
        /// This reads _planType and _planName, so it passes default values unless RetrieveArguments
        /// has already run.
        /// </summary>
        protected override PlanDetailsViewModel CreateViewModel() => PlanDetailsViewModel.NewInstance(_planType, _planName);

        protected override void RetrieveArguments()
        {
            _planType = Arguments.GetArg<PlanType>(nameof(_planType));
            _planName = Arguments.GetArg<string>(nameof(_planName));
        }

        protected override bool DisplaysUpArrow => true;

        protected override int FragmentLayout => Resource.Layout.plan_details_fragment;

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _sectionsView, Resource.Id.container);
            view.FindView(ref _learnMoreButton, Resource.Id.LerMaisLink_A_Textview);
            view.FindView(ref _viewDisclosuresButton, Resource.Id.VerDivulgacoesLink_A_Textview);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.LearnMoreText, v => v._learnMoreButton.LinkText);
            this.OneWayBind(ViewModel, vm => vm.ViewDisclosuresButtonText, v => v._viewDisclosuresButton.LinkText);

            // HasDisclosures decides whether the disclosures link shows, and IsVisibleConverter
            // turns the bool into a Visibility value.
            this.OneWayBind(ViewModel, vm => vm.HasDisclosures, v => v._viewDisclosuresButton.Visibility, vmToViewConverterOverride: new IsVisibleConverter());

            // BindCommand ties each command to its link's click, so tapping the link runs the
            // command.
            this.BindCommand(ViewModel, vm => vm.LearnMoreCommand, v => v._learnMoreButton);
            this.BindCommand(ViewModel, vm => vm.ViewDisclosuresCommand, v => v._viewDisclosuresButton);
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            ViewModel.OnDataUpdated = BuildSections;
        }

        private void BuildSections()
        {
            // A null Sections returns before the container is cleared, so the rows from the
            // previous update stay on screen.
            if (ViewModel.Sections == null) return;

            _sectionsView.ClearSubViews();
            // One DetailsSectionView is added for each section, in the order given by
            // ViewModel.Sections.
            foreach (var subSection in ViewModel.Sections)
            {
                var section = new DetailsSectionView(Context) { ViewModel = subSection };
                _sectionsView.AddView(section);
            }
        }
    }
}

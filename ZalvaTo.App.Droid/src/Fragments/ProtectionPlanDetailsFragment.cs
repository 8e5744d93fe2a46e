/*
 * Lists the sections of a protection plan for a given plan id and device OS type. Both values are
 * written to the arguments bundle in NewInstance, read back in RetrieveArguments, and passed to
 * the view model in CreateViewModel, so they must be read before the view model is built. The
 * screen title is bound from the view model. The body is built in code: once loading ends, the
 * view model calls LoadContent with its section view models.
 */
using System.Linq;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using ReactiveUI;
using Android.OS;
using Android.Views;
using Android.Widget;
using ZalvaTo.Lib.Core.ViewModels.Common;
using System.Reactive.Linq;
using System.Collections.Generic;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Fragments
{
    public class ProtectionPlanDetailsFragment : BaseFragment<ProtectionPlanDetailsViewModel>
    {
        private LinearLayout _contentContainer;

        private DeviceOSType _deviceOS;
        private string _insurancePlanId = null;

        protected override int FragmentLayout => Resource.Layout.fragment_protection_plan_details;

        protected override bool DisplaysUpArrow => true;

        public static ProtectionPlanDetailsFragment NewInstance(string insurancePlanId, DeviceOSType deviceOS)
        {
            Bundle bundle = new Bundle();
            // These keys must match the strings read in RetrieveArguments, or the fields stay at
            // null and the default enum value.
            bundle.PutArg("_insurancePlanId", insurancePlanId);
            bundle.PutArg("_deviceOS", deviceOS);

            return new ProtectionPlanDetailsFragment { Arguments = bundle };
        }

        protected override void RetrieveArguments()
        {
            base.RetrieveArguments();

            _insurancePlanId = Arguments.GetArg<string>("_insurancePlanId");
            _deviceOS = Arguments.GetArg<DeviceOSType>("_deviceOS");
        }

        protected override ProtectionPlanDetailsViewModel CreateViewModel()
        {
            return ProtectionPlanDetailsViewModel.NewInstance(_insurancePlanId, _deviceOS);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _contentContainer, Resource.Id.content_container);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, x => x.ScreenTitle, v => v.Title);
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            // The view model decides when loading has finished and supplies the list. The
            // container stays empty until this callback fires.
            ViewModel.OnFinishedLoading = LoadContent;
        }

        private void LoadContent(List<InsurancePlanViewModel> viewModels)
        {
            // Clearing first means a repeated load replaces the sections instead of stacking
            // duplicates.
            _contentContainer.ClearSubViews();

            foreach (var viewModel in viewModels)
            {
                var insurancePlanSectionView = new InsurancePlanSectionView(Context) { ViewModel = viewModel };

                _contentContainer.AddView(insurancePlanSectionView);

                // Spacers go only between sections. With three view models the container holds
                // section, space, section, space, section, and an empty list adds nothing. Because
                // the test compares against the last element with !=, an earlier entry equal to
                // the last one also gets no spacer.
                if (viewModel != viewModels.LastOrDefault())
                {
                    // The width is the container's current width. The height is the
                    // verticalContentMargin dimension in pixels, and the int cast drops any
                    // fraction.
                    _contentContainer.AddView(new Space(Context)
                    {
                        LayoutParameters = new LinearLayout.LayoutParams(
                        _contentContainer.Width, 
                        (int)Context.Resources.GetDimension(Resource.Dimension.verticalContentMargin))
                    });
                }
            }
        }
    }
}

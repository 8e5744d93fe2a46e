/*
 * Displays a debug screen listing the elements held by MelleRiaDebugViewModel. FindViews captures
 * the container layout, SetupBindings copies the view model's PageTitle into the fragment title,
 * and SetupControls fills the container from MelleRiaDebugElementsViewModels, with each entry
 * typed as SingleElementViewModel.
 */
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Fragments
{
    public class MelleRiaDebugFragment : BaseFragment<MelleRiaDebugViewModel>
    {
        #region View Creation

        public static MelleRiaDebugFragment NewInstance()
        {
            var fragment = new MelleRiaDebugFragment { };
            return fragment;
        }

        #endregion

        #region Properties

        private LinearLayout _debugElementsContainer;

        protected override bool DisplaysUpArrow => true;

        protected override int FragmentLayout => Resource.Layout.fragment_melleria_debug;

        #endregion

        #region BaseFragment

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref _debugElementsContainer, Resource.Id.debug_elements_container);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            // Uses the overload without a converter, so the title string is copied as is.
            this.OneWayBind(ViewModel, 
                vm => vm.PageTitle, 
                v => v.Title);
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);

            // Reads _debugElementsContainer, so FindViews must already have located it, and uses
            // the collection as it stands at this call rather than binding to it.
            _debugElementsContainer.BuildSingleElementList<SingleElementViewModel>(
                    Context,
                    ViewModel.MelleRiaDebugElementsViewModels);
        }
        #endregion
    }
}

/*
 * Shows a device's promotion details in one PromotionDetailsContentView. The device is stored in
 * the fragment arguments, read back in RetrieveArguments and passed to the view model factory. The
 * content view then follows the view model's DetailsSubSectionViewModel through a one-way binding.
 */
using Android.Views;
using ReactiveUI;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using ZalvaTo.Lib.Core.Extensions;
using Android.OS;

namespace ZalvaTo.App.Droid.Fragments
{
    public class PromotionDetailsFragment : BaseFragment<PromotionDetailsViewModel>
    {
        private BaseDevice _device;
        private PromotionDetailsContentView _promotionDetailsContentView;

        protected override bool DisplaysUpArrow => true;
        protected override int FragmentLayout => Resource.Layout.promotion_details_fragment;

        /// <summary>
        /// This needs _device from RetrieveArguments; if it runs before that, it passes null.
        /// </summary>
        protected override PromotionDetailsViewModel CreateViewModel() => PromotionDetailsViewModel.NewInstance(_device);

        public static PromotionDetailsFragment NewInstance(BaseDevice device)
        {
            var bundle = new Bundle().PutArg(nameof(_device), device);
            return new PromotionDetailsFragment { Arguments = bundle };
        }

        protected override void RetrieveArguments()
        {
            base.RetrieveArguments();
            // The base call runs first. The device is then read under the same nameof key that
            // NewInstance wrote.
            _device = Arguments.GetArg<BaseDevice>(nameof(_device));
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref _promotionDetailsContentView, Resource.Id.promotion_details_content);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();
            
            // When DetailsSubSectionViewModel changes, the binding sets the new value on the
            // content view's ViewModel.
            this.OneWayBind(ViewModel, vm => vm.DetailsSubSectionViewModel, v => v._promotionDetailsContentView.ViewModel);
        }
    }
}

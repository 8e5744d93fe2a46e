/*
 * Lists additional charges with a disclaimer, backed by an AdditionalChargesViewModel. FindViews
 * resolves the charges container and the disclaimer, and SetupBindings binds the disclaimer text.
 * SetupControls builds one AdditionalChargeView per child view model, and StyleControls colours
 * the disclaimer black.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Helpers;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
    public class AdditionalChargesView : BaseLinearLayout<AdditionalChargesViewModel>
    {
        public AdditionalChargesView(Context context) : this(context, null) { }

        public AdditionalChargesView(Context context, IAttributeSet attrs) : base(context, attrs) {
            LayoutInflater.From(context).Inflate(Resource.Layout.additionalChargesView, this);
        }

        protected override void FindViews(View view) {
            base.FindViews(view);
            view.FindView(ref _chargesLayout, Resource.Id.chargesLayout);
            view.FindView(ref _disclaimerText, Resource.Id.disclaimerText);
        }

        protected override void SetupBindings() {
            base.SetupBindings();
            this.OneWayBind(ViewModel, vm => vm.AdditionalChargesDisclaimerText, v => v._disclaimerText.Text);
        }

        protected override void SetupControls() {
            base.SetupControls();
            // Existing rows are removed first, so running setup again does not add duplicate rows.
            // With an empty AdditionalChargeViewModels list the container simply stays empty.
            _chargesLayout.ClearSubViews();
            // The list is read once here rather than bound, so later changes show up only if
            // SetupControls runs again. ViewModel must already be set, and rows are added in list
            // order.
            ViewModel.AdditionalChargeViewModels.ForEach(vm =>{
                // Each row gets its own child view model, so its bindings show that one charge.
                var view = new AdditionalChargeView(Context) { ViewModel = vm };
                _chargesLayout.AddView(view);
            });
        }

        protected override void StyleControls() {
            base.StyleControls();
            _disclaimerText.UpdateColorType(Lib.Core.Enums.TextColorType.Black);
        }

        private LinearLayout _chargesLayout;
        private Caption2TextView _disclaimerText;
    }
}

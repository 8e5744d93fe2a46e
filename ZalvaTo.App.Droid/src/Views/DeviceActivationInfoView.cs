/*
 * Shows a device's picture, description and IMEI inside a linear layout, filled from a
 * DeviceActivationInfoViewModel. The constructor inflates the layout into this view, FindViews
 * stores the child views by id, SetupBindings pushes view-model values into them one way, and
 * SetupAccessibility hides the picture from screen readers. The bindings and the accessibility
 * setup both read the fields that FindViews fills, so those fields must be set first.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
    public class DeviceActivationInfoView : BaseLinearLayout<DeviceActivationInfoViewModel>
    {
        #region Private/Protected

        private ImageView _deviceImageView;
        private Caption2TextView _deviceDescriptionTextView;
        private Caption2TextView _deviceImeiTextView;

        #endregion
        public DeviceActivationInfoView(Context context):this(context, null)
        {
        }

        public DeviceActivationInfoView(Context context, IAttributeSet attrs): base(context, attrs)
        {
            // Passing this as the root attaches the inflated children directly to this layout
            // instead of leaving them as a separate tree.
            var view = LayoutInflater.From(context).Inflate(Resource.Layout.device_activation_layout, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _deviceImageView, Resource.Id.device_activation_image_view);
            view.FindView(ref _deviceDescriptionTextView, Resource.Id.device_activation_description_textview);
            view.FindView(ref _deviceImeiTextView, Resource.Id.device_activation_imei_textview);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();
            // The converter is built with the image view that FindViews stored, so FindViews must
            // run before the bindings are set up, or the converter receives null.
            this.OneWayBind(ViewModel, 
                vm => vm.DeviceImageUrl,
                v => v._deviceImageView,
                null,
                new UrlOrStringToImageConverter(_deviceImageView));

            this.OneWayBind(ViewModel, 
                vm => vm.DeviceDescription,
                v => v._deviceDescriptionTextView.Text,
                null);

            this.OneWayBind(ViewModel, 
                vm => vm.DeviceImei,
                v => v._deviceImeiTextView.Text,
                null);
	    }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();

            _deviceImageView.ImportantForAccessibility = ImportantForAccessibility.No;
        }
    }
}

/*
 * Renders one paired-device row: an image driven by the view model's Image value through a URL
 * converter, a name, a description line and a divider. FindViews caches the children,
 * SetupBindings copies view model values into them, StyleControls colours the divider from the
 * theme, and SetupActions makes a tap on the row call WatchItemSelected on the view model. The
 * divider's visibility follows IsLastElement, so the final row can look different from the rest.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Helpers;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
    public class PairedDevicesItemView : BaseLinearLayout<PairedDevicesItemViewModel>
    {
        #region Private Variables/Properties
        private ImageView _pairedDeviceImage;
        private BodyTextView _pairedDeviceName;
        private Caption2TextView _pairedDeviceModel;
        private View _dividerLine;
        /// <summary>
        /// Holds the handler returned by AddTapHandler so that it can be passed back in the next
        /// time SetupActions runs.
        /// </summary>
        private EventHandler _pairedDeviceHandler;
        #endregion Private Variables/Properties

        #region Initialization
        public PairedDevicesItemView(Context context) : this(context, null)
        {
        }

        public PairedDevicesItemView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            LayoutInflater.From(context).Inflate(Resource.Layout.selfInstallPairedDevicesItemView, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref _pairedDeviceImage, Resource.Id.gatewayPairedDeviceImage);
            view.FindView(ref _pairedDeviceName, Resource.Id.gatewayPairedDeviceName);
            view.FindView(ref _pairedDeviceModel, Resource.Id.gatewayPairedDeviceModel);
            view.FindView(ref _dividerLine, Resource.Id.pairedDevicesDividerLine);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();
            // The converter is built with _pairedDeviceImage itself, so this line reads the field
            // FindViews fills; if bindings ran before FindViews it would be given null.
            this.OneWayBind(ViewModel, vm => vm.Image, v => v._pairedDeviceImage, new UrlToImageConverter(_pairedDeviceImage));
            this.OneWayBind(ViewModel, vm => vm.PairedDeviceName, v => v._pairedDeviceName.Text);
            this.OneWayBind(ViewModel, vm => vm.PairedDeviceDescription, v => v._pairedDeviceModel.Text);
            // IsLastElement goes through the converter to the divider's Visibility.
            this.OneWayBind(ViewModel, vm => vm.IsLastElement, v => v._dividerLine.Visibility, new IsGoneConverter());
        }

        protected override void StyleControls()
        {
            base.StyleControls();
            // The divider colour comes from the theme through DividerColor rather than from the
            // layout resource.
            _dividerLine.SetThemeBasedBackGroundColor(ColorResources.DividerColor);
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            // The previous handler is passed in and the returned one is stored, so the field
            // always holds the latest handler for this row.
            _pairedDeviceHandler = this.AddTapHandler(() => ViewModel.WatchItemSelected(), _pairedDeviceHandler);
        }
        #endregion Initialization
    }
}

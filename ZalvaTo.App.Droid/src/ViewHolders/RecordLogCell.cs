/*
 * Binds one row of a record-log list to a RecordLogCellViewModel and makes the row read as a
 * single element by screen readers. The constructor looks up the row's child views by resource id.
 * SetupBindings then ties them one-way to the view model: text goes into labels, image names go
 * through StringToImageConverter into image views, and flags become Visibility values.
 * SetupAccessibility hides the children from accessibility, so only the content view and its bound
 * description are announced.
 */
using System.Reactive.Concurrency;
using Android.Content;
using Android.Views;
using Android.Widget;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ReactiveUI;

namespace ZalvaTo.App.Droid.ViewHolders
{
    public class RecordLogCell : BaseViewHolder<RecordLogCellViewModel>
    {
        /// <summary>
        /// Kept so it can be passed as the conversion hint to both image bindings.
        /// </summary>
        private Context _context;

        private BodyTextView _phoneNumberOrCountryInfo;
        private Caption2TextView _callLocation;
        private Caption2TextView _callDuration;
        private ImageView _callDirectionImage;
        private ImageView _wifiInternationalIcon;
        private View _indentedDivider;
        private RelativeLayout _contentView;
        /// <summary>
        /// Set on the first SetupBindings call; any later call sees it and returns before binding
        /// again.
        /// </summary>
        private bool _hasBindings;

        public RecordLogCell(Context context, View itemView)
            : base(itemView)
        {
            _context = context;

            // The resource ids are resolved into the fields; each one must exist in the
            // inflated row layout or the field stays unset.
            itemView.FindView(ref _phoneNumberOrCountryInfo, Resource.Id.phone_number_or_country_info);
            itemView.FindView(ref _callLocation, Resource.Id.call_location);
            itemView.FindView(ref _callDuration, Resource.Id.call_duration);
            itemView.FindView(ref _callDirectionImage, Resource.Id.call_direction_image);
            itemView.FindView(ref _indentedDivider, Resource.Id.indented_divider);
            itemView.FindView(ref _contentView, Resource.Id.content_view);
            itemView.FindView(ref _wifiInternationalIcon, Resource.Id.international_wifi_icon);
        }

        protected override void SetupBindings()
        {
            // Runs before the guard, so the base class's setup still happens on every call.
            base.SetupBindings();
            // The bindings follow the ViewModel property, so they are made once; a holder given
            // another view model keeps them instead of adding more.
            if (_hasBindings)
            {
                return;
            }
            _hasBindings = true;

            this.OneWayBind(ViewModel, vm => vm.RecordLogInfoPhoneNoOrCountryInfo, v => v._phoneNumberOrCountryInfo.Text);
            this.OneWayBind(ViewModel, vm => vm.TimeAndPlaceText, v => v._callLocation.Text);
            // The same flag drives the direction image's visibility below, so the location label
            // and the direction image are shown or hidden together.
            this.OneWayBind(ViewModel, vm => vm.IsCurrentActivityTypeData, v => v._callLocation.Visibility, null, new IsGoneConverter());
            this.OneWayBind(ViewModel, vm => vm.AccessoryText, v => v._callDuration.Text);
            // The target is the image view itself; the converter is built around that view and
            // receives the context as its hint.
            this.OneWayBind(ViewModel, vm => vm.DirectionImageName, v => v._callDirectionImage, _context, new StringToImageConverter(_callDirectionImage, false));
            this.OneWayBind(ViewModel, vm => vm.IsCurrentActivityTypeData, v => v._callDirectionImage.Visibility, null, new IsGoneConverter());
            // Lets the last row in the list show its divider differently from the other rows.
            this.OneWayBind(ViewModel, vm => vm.IsLastInList, v => v._indentedDivider.Visibility, null, new IsGoneConverter());
            // The row's whole spoken text goes on the content view, which is the element
            // SetupAccessibility leaves important.
            this.OneWayBind(ViewModel, vm => vm.CellAcessibilityText, v => v._contentView.ContentDescription);
            this.OneWayBind(ViewModel, vm => vm.WifiInternationalImageName, v => v._wifiInternationalIcon, _context, new StringToImageConverter(_wifiInternationalIcon, false));
            // Unlike the other flags, this one goes through IsVisibleConverter rather than
            // IsGoneConverter.
            this.OneWayBind(ViewModel, vm => vm.IsWifiInternationalIconVisible, v => v._wifiInternationalIcon.Visibility, null, new IsVisibleConverter());
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();
            // With the content view marked important and the item view and these children not, a
            // screen reader stops once on the content view and reads its description instead of
            // each label.
            _contentView.ImportantForAccessibility = ImportantForAccessibility.Yes;
            ItemView.ImportantForAccessibility = ImportantForAccessibility.No;
            _phoneNumberOrCountryInfo.ImportantForAccessibility = ImportantForAccessibility.No;
            _callDuration.ImportantForAccessibility = ImportantForAccessibility.No;
            _callLocation.ImportantForAccessibility = ImportantForAccessibility.No;
            _callDirectionImage.ImportantForAccessibility = ImportantForAccessibility.No;
        }

        public void CaptureAccessibilityFocus()
        {
            // Aims AccessibilityUtil.Focus at the content view, the one element that carries the
            // row's description.
            AccessibilityUtil.Focus(_contentView, true, 2000);
        }
    }
}

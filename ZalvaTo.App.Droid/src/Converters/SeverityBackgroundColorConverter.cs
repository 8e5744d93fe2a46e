/*
 * Colors a banner view's background by severity: Error uses light_red, and every other
 * BannerSeverityType value uses banner_info_light_blue. The view given at construction is updated
 * and returned on each conversion.
 */
using Android.Views;
using ZalvaTo.Lib.Core.Converters;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.App.Droid.Converters
{
    public class SeverityBackgroundColorConverter : BaseConverter<BannerSeverityType, View>
    {
        private readonly View _view;

        public SeverityBackgroundColorConverter(View view)
        {
            _view = view;
        }

        protected override View Convert(BannerSeverityType fromValue, object conversionHint)
        {
            var resourceId = fromValue == BannerSeverityType.Error ? Resource.Color.light_red : Resource.Color.banner_info_light_blue;
            _view.SetBackgroundResource(resourceId);
            return _view;
        }
    }
}

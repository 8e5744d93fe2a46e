/*
 * Prepares a device for display on activation: an image URL or a fallback image name, a readable
 * description, and a formatted IMEI line. Each value is set once in the constructor through
 * SetProperty, which raises change notifications.
 */
using System.Linq;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class DeviceActivationInfoViewModel : BaseViewModel
    {
        #region Fields

        private string _deviceImageUrl;
        private string _deviceDescription;
        private string _deviceImei;

        #endregion

        #region Properties

        public string DeviceImageUrl
        {
            get => _deviceImageUrl;
            set => SetProperty(ref _deviceImageUrl, value);
        }

        public string DeviceDescription
        {
            get => _deviceDescription;
            set => SetProperty(ref _deviceDescription, value);
        }

        public string DeviceImei
        {
            get => _deviceImei;
            set => SetProperty(ref _deviceImei, value);
        }

        #endregion

        #region Constructors / Creation Methods

        public DeviceActivationInfoViewModel(DeviceV2 device)
        {
            // A null device gets an empty image; DetermineDeviceImage is called only with a
            // non-null device.
            DeviceImageUrl = device != null ? DetermineDeviceImage(device) : string.Empty;
            DeviceDescription = FormatDeviceDescription(device);
            // Still formatted for a null device; string.Format renders the null IMEI as empty
            // text.
            DeviceImei = string.Format(LocalizedStrings.PlanDevice_IMEIFormat, device?.IMEI);
        }

        /// <summary>
        /// Joins brand and model with a space, then joins that with color and capacity using ", ",
        /// skipping parts that fail IsNotNullOrEmpty. For example, "Acme", "X1", "Black", "128GB"
        /// gives "Acme X1, Black, 128GB"; without a model it gives "Acme, Black, 128GB".
        /// </summary>
        private string FormatDeviceDescription(DeviceV2 device)
        {
            if (device == null)
            {
                return string.Empty;
            }

            // When model, color and capacity are all null or whitespace, the brand alone is
            // returned as-is.
            if (device != null && string.IsNullOrWhiteSpace(device.Color) && string.IsNullOrWhiteSpace(device.Capacity) && string.IsNullOrWhiteSpace(device.Model))
            {
                return device.Brand;
            }

            string description = string.Join(" ", new string[] { device.Brand, device.Model }.Where(i => i.IsNotNullOrEmpty()));
            return string.Join(", ", new string[] { description, device.Color, device.Capacity }.Where(i => i.IsNotNullOrEmpty()));
        }

        /// <summary>
        /// Prefers the device's own ImageUrl. Otherwise it picks a fallback image name from the
        /// physical device type, and returns an empty string for a missing or unlisted type.
        /// </summary>
        private string DetermineDeviceImage(DeviceV2 device)
        {
            PhysicalDeviceType? physicalDeviceType = device?.PhysicalDeviceType;
            string deviceImage = string.Empty;

            // Only null falls through, so an empty ImageUrl is returned as-is instead of a
            // fallback.
            if(device.ImageUrl != null)
            {
                return device.ImageUrl;
            }

            if (physicalDeviceType.HasValue)
            {
                switch (physicalDeviceType.Value)
                {
                    case PhysicalDeviceType.Phone:
                        deviceImage = "mobile_backup";
                        break;
                    case PhysicalDeviceType.Tablet:
                        deviceImage = "tablet_backup";
                        break;
                    case PhysicalDeviceType.Smartwatch:
                        deviceImage = "watch_backup";
                        break;
                }
            }
            
            return deviceImage;
        }

        #endregion
    }
}

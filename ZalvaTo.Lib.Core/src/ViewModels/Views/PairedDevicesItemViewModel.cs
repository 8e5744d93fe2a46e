/*
 * Represents one paired device row. The constructor copies the line id, image, name and a
 * brand-and-model description from the device. Selection forwards the line id, device type and
 * no-navigate flag to OnDeviceItemSelected.
 */
using System;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.Extensions;
using AnalyticsConstants = ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile.AnalyticsEvents;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class PairedDevicesItemViewModel : BaseViewModel
    {
        public PairedDevicesItemViewModel(PairedDevice pairedDevice, bool isLastElement = false)
        {
            IsLastElement = isLastElement;
            LineId = pairedDevice?.LineId;
            Image = pairedDevice?.ImageUrl;
            PairedDeviceName = pairedDevice?.LineName;
            // A null Brand or Model interpolates as empty, so Brand "X" with a null Model gives "X
            // " with a trailing space.
            PairedDeviceDescription = $"{pairedDevice?.Brand} {pairedDevice?.Model}";
            ForwardChevronImageName = "ki_chevron_right";
            PhysicalDeviceType = pairedDevice.DeviceType;
        }

        public string LineId { get; set; }

        public string Image { get; set; }

        public string PairedDeviceName { get; set; }

        public string PairedDeviceDescription { get; set; }

        public string ForwardChevronImageName { get; set; }

        public Action<string, PhysicalDeviceType, bool> OnDeviceItemSelected { get; set; }

        public bool IsLastElement { get; set; }

        /// <summary>
        /// The owning section sets this when it creates the row, and it is passed through unchanged
        /// on selection.
        /// </summary>
        public bool ShouldNotNavigateForward { get; set; }

        public PhysicalDeviceType PhysicalDeviceType { get; set; }

        public void WatchItemSelected()
        {
            // The paired-phone analytics event is sent only when this row is not a smartwatch; the
            // selection callback runs either way.
            if (PhysicalDeviceType != PhysicalDeviceType.Smartwatch)
            {
                AnalyticsManager?.Track(AnalyticsConstants.Watches.WatchInfoPagePairedPhoneSelectAction, null);
            }

            OnDeviceItemSelected?.Invoke(LineId, PhysicalDeviceType, ShouldNotNavigateForward);
        }
    }
}

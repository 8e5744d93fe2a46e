/*
 * Builds the rows and title for a line's paired-devices section. Every row's selection goes
 * through OnDeviceItemSelected, which first forwards to the public DeviceItemSelected delegate and
 * then records analytics. Watch lines and other lines record different events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.Extensions;
using AnalyticsConstants = ZalvaTo.Lib.Core.Resources.AnalyticsConstants;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class PairedDevicesSectionViewModel : BaseViewModel
    {
        private IList<PairedDevice> _pairedDevices;
        private string _title;

        /// <summary>
        /// This is read at selection time, so it can be assigned after construction and still
        /// receive row selections.
        /// </summary>
        public Action<string, PhysicalDeviceType, bool> DeviceItemSelected;

        public PairedDevicesSectionViewModel(IList<PairedDevice> pairedDevices, bool shouldNotNavigateForward, bool isWatchLine)
        {
            _pairedDevices = pairedDevices;
            ShouldNotNavigateForward = shouldNotNavigateForward;
            IsWatchLine = isWatchLine;
            // This must run after ShouldNotNavigateForward is set, because each row copies that
            // value when it is created; changing the property later does not reach existing rows.
            PairedDevicesItemViewModels = SetupPairedDevicesViewModels(_pairedDevices);

            if (isWatchLine)
            {
                Title = LocalizedStrings.PairedPhone_Title;
            }
            else
            {
                // The plural title is used only for two or more devices; null, empty and
                // single-device lists get the singular title.
                Title = pairedDevices != null && pairedDevices.Count > 1 ? LocalizedStrings.PairedDevices_Title : LocalizedStrings.PairedDevice_Title;
            }
        }

        public string Title 
        { 
            get => _title;
            set => this.SetProperty(ref _title, value);
        }

        public List<PairedDevicesItemViewModel> PairedDevicesItemViewModels { get; set; }

        public bool ShouldNotNavigateForward { get; set; }

        public bool IsWatchLine { get; }

        private List<PairedDevicesItemViewModel> SetupPairedDevicesViewModels(IList<PairedDevice> pairedDevices)
        {
            // A null list yields an empty row list, and every row is created with isLastElement
            // set to false.
            var newList = (pairedDevices ?? new List<PairedDevice>()).Select(item => new PairedDevicesItemViewModel(item, false)
            {
                OnDeviceItemSelected = OnDeviceItemSelected,
                ShouldNotNavigateForward = ShouldNotNavigateForward
            })
            .ToList();

            return newList;
        }

        private void OnDeviceItemSelected(string lineId, PhysicalDeviceType physicalDevice, bool shouldNotNavigateForward)
        {
            DeviceItemSelected?.Invoke(lineId, physicalDevice, shouldNotNavigateForward);

            if (IsWatchLine)
            {
                AnalyticsManager.Track(AnalyticsConstants.EventNames.Activity.ClickPairedPhone, null);
            }
            else
            {
                // The index is that of the first device whose LineId matches, or -1 if none does.
                // With three devices and a match on the second, the count is 3 and the index is 1.
                var analyticsVariables = new Dictionary<string, object>()
                {
                    { AnalyticsConstants.Variables.Watches.ElementCount, _pairedDevices.Count },
                    { AnalyticsConstants.Variables.Watches.ElementIndex, _pairedDevices.ToList().FindIndex(a => a.LineId == lineId) }
                };

                AnalyticsManager.Track(AnalyticsConstants.EventNames.Activity.ViewWatchInfo, analyticsVariables);
            }
        }
    }
}

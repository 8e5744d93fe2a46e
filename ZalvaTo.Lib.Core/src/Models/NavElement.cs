/*
 * Describes one navigation item with its type, label, active and inactive icons, and tracking
 * values.
 */
using System.Collections.Generic;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Resources;

namespace ZalvaTo.Lib.Core.Models
{
    public class NavElement
    {
        public NavItemType ItemType { get; set; }
        public string DisplayName { get; set; }
        public string InactiveIconName { get; set; }
        public string ActiveIconName { get; set; }
        /// <summary>
        /// Read-only, and the same footer-selection event for every element; only the values
        /// dictionary tells elements apart.
        /// </summary>
        public string SelectActionTrackingEventCaseID => AnalyticsConstants.EventNames.NativeFooter.SelectFooterNavigationElement;
        public Dictionary<string, object> SelectActionTrackingEventValues { get; set; }
    }
}

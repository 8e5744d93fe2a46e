/*
 * A collapsible row with a title, an optional subtitle, details and subdetails. Its chevron image,
 * accessibility label and hint all follow IsExpanded. Assigning IsExpanded notifies the dependent
 * properties and tells the IExpandableHandler that the row expanded or collapsed. SetExpanded and
 * CollapseIfExpanded change the state without going through the setter, so a caller can update the
 * row without the handler's expand or collapse callbacks, or with the collapse callback called
 * just once with an extra argument.
 */
using System;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Handlers;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Resources;

namespace ZalvaTo.Lib.Core.ViewModels.Common
{
    public class ExpandableViewModel : BaseViewModel
    {
        private readonly IExpandableHandler _handler;
        private readonly string _expandedLabel;
        private readonly string _collapsedLabel;
        private bool _isExpanded;

        public ExpandableViewModel(string title, IExpandableHandler handler, string subtitle = null, string details = null, string subdetails = null, bool hasDivider = false, TextColorType subtitleTextColor = TextColorType.Black, bool isExpanded = false)
        {
            Title = title;
            Subtitle = subtitle;
            DetailsText = details;
            SubdetailsText = subdetails;
            HasDivider = hasDivider;
            HasDetails = !string.IsNullOrEmpty(DetailsText);
            HasSubdetails = !string.IsNullOrEmpty(SubdetailsText);
            SubtitleTextColor = subtitleTextColor;
            _handler = handler;
            _isExpanded = isExpanded;

            // Both accessibility labels are formatted once, here. The extended formats also take
            // SubdetailsText. string.Format turns null arguments into empty text, and Trim removes
            // the spaces left at the ends.
            if (HasSubdetails)
            {
                _expandedLabel = string.Format(LocalizedStrings.Accessibility_ExpandedFormat_Extended, Title, DetailsText, SubdetailsText, Subtitle).Trim();
                _collapsedLabel = string.Format(LocalizedStrings.Accessibility_CollapsedFormat_Extended, Title, DetailsText, SubdetailsText, Subtitle).Trim();
            }
            else
            {
                _expandedLabel = string.Format(LocalizedStrings.Accessibility_ExpandedFormat, Title, DetailsText, Subtitle).Trim();
                _collapsedLabel = string.Format(LocalizedStrings.Accessibility_CollapsedFormat, Title, DetailsText, Subtitle).Trim();
            }


        }

        public string Title { get; private set; }
        public string Subtitle { get; private set; }
        public string DetailsText { get; private set; }
        public string SubdetailsText { get; private set; }

        /// <summary>
        /// Derived from IsExpanded, so each IsExpanded change must also announce this property.
        /// </summary>
        public string DetailImageName
        {
            get
            {
                return IsExpanded ? "ki_chevron_up" : "ki_chevron_down";
            }
        }

        public string AccessibilityLabel
        {
            get
            {
                return IsExpanded ? _expandedLabel : _collapsedLabel;
            }
        }

        public string AccessibilityHint
        {
            get
            {
                return IsExpanded ? LocalizedStrings.Accessibility_Hint_Collapse : LocalizedStrings.Accessibility_Hint_Expand;
            }
        }

        public bool HasDetails { get; private set; }
        public bool HasSubdetails { get; private set; }
        public bool HasDivider { get; set; }

        public TextColorType SubtitleTextColor { get; set; }
        public Action<bool> OnExpansionToggled { get; set; }

        /// <summary>
        /// Every assignment notifies the three derived properties and calls the handler, even when
        /// the value is unchanged. Assigning true calls OnExpanded; assigning false calls
        /// OnCollapsed.
        /// </summary>
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                SetProperty(ref _isExpanded, value);
                NotifyPropertyChanged("AccessibilityLabel");
                NotifyPropertyChanged("AccessibilityHint");
                NotifyPropertyChanged("DetailImageName");

                if (_isExpanded)
                {
                    _handler?.OnExpanded(this);
                }
                else
                {
                    _handler?.OnCollapsed(this);
                }
            }
        }


        /// <summary>
        /// Sets the field directly, so no handler callback runs. Only IsExpanded and
        /// DetailImageName are announced; the accessibility properties must be announced by the
        /// caller, as CollapseIfExpanded does.
        /// </summary>
        public void SetExpanded(bool isExpanded)
        {
            _isExpanded = isExpanded;
            NotifyPropertyChanged("IsExpanded");
            NotifyPropertyChanged("DetailImageName");
        }

        /// <summary>
        /// The setter runs the handler callback first. OnExpansionToggled then receives the new
        /// state.
        /// </summary>
        public void ToggleExpansion()
        {
            IsExpanded = !IsExpanded;
            OnExpansionToggled?.Invoke(IsExpanded);
        }

        /// <summary>
        /// Does nothing when already collapsed. Otherwise it tracks an auto-collapse event and
        /// collapses through SetExpanded, so the handler's collapse callback runs once, with false
        /// as its second argument, instead of through the setter.
        /// </summary>
        public void CollapseIfExpanded()
        {
            if (IsExpanded)
            {
                AnalyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.AutoCollapseAction);
                SetExpanded(false);
                NotifyPropertyChanged("AccessibilityLabel");
                NotifyPropertyChanged("AccessibilityHint");
                _handler?.OnCollapsed(this, false);
            }
        }
    }
}

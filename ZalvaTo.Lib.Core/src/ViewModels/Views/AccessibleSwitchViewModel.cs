/*
 * Holds the text for a labelled on/off switch and the label a screen reader speaks for it. The
 * spoken label is rebuilt on each read from the stored label plus the localized on or off word, so
 * setting Checked also raises a change for AccessibilityLabel.
 */
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class AccessibleSwitchViewModel : BaseViewModel
    {
        public AccessibleSwitchViewModel()
        {
            Switch_On = LocalizedStrings.On;
            Switch_Off = LocalizedStrings.Off;
        }

        public string Switch_On { get; set; }
        public string Switch_Off { get; set; }

        private string _title;
        public string Title
        {
            get => _title;
            set
            {
                SetProperty(ref _title, value);
                NotifyPropertyChanged(nameof(Title));
            }
        }

        private string _accessibilityLabel;
        public string AccessibilityLabel
        {
            // The setter stores only the bare label, and the state word is added on read. For
            // example, "Alerts" with Checked true reads as "Alerts " followed by the On string.
            get => $"{_accessibilityLabel} {(Checked? Switch_On: Switch_Off)}";
            set
            {
                SetProperty(ref _accessibilityLabel, value);
                NotifyPropertyChanged(nameof(AccessibilityLabel));
            }
        }

        private bool _checked;
        public bool Checked
        {
            get => _checked;
            set
            {
                SetProperty(ref _checked, value);
                NotifyPropertyChanged(nameof(Checked));
                NotifyPropertyChanged(nameof(AccessibilityLabel));
            }
        }
    }
}

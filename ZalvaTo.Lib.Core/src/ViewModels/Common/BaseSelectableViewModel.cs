/*
 * A selectable list cell with a primary text, a checkmark image and an index. Setting IsSelected
 * raises the change and then recomputes AccessibilityDescription and announces it.
 */
using System;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.ViewModels.Common
{
    public class BaseSelectableViewModel : BaseViewModel
    {
        private bool _isLastSelectableViewInGroup;
        private bool _isSelected;

        public BaseSelectableViewModel()
        {
            // The default selection image name; callers may replace it.
            SelectedImage = "ki_checkmark";
        }

        public Action UpdateAccessibilityTraits { get; set; }

        public Action<int> OnCellSelected { get; set; }
        public int SelectedIndex { get; set; }

        public string AccessibilityDescription { get; set; }

        public string PrimaryText { get; set; }
        public string SelectedImage { get; set; }

        public bool IsLastSelectableViewInGroup
        {
            get { return _isLastSelectableViewInGroup; }
            set { SetProperty(ref _isLastSelectableViewInGroup, value); }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                SetProperty(ref _isSelected, value);

                // The description is recomputed on every assignment, even when the value is
                // unchanged. This keeps it in step with a PrimaryText that changed since the last
                // assignment.
                AccessibilityDescription = UpdateAccessibilityDescription(value);
                NotifyPropertyChanged("AccessibilityDescription");
            }
        }

        /// <summary>
        /// Override hook. The base returns PrimaryText whether or not the cell is selected.
        /// </summary>
        public virtual string UpdateAccessibilityDescription(bool isSelected)
        {
            return PrimaryText;
        }
    }
}

/*
 * Exposes the name and data usage of one line for a list row. It is built from either a
 * LineSummary or a LineUsage, and the getters read the LineUsage when present and the LineSummary
 * otherwise. Spacing flags tell the view whether to pad above and below the row, and they raise
 * change notifications when set.
 */
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class LineOverviewViewModel : BaseViewModel
    {
        private readonly LineUsage _lineUsage;

        private readonly LineSummary _line;

        private bool _hasTopSpacingView;
        private bool _hasBottomSpacingView;

        /// <summary>
        /// Leaves _lineUsage null, so every getter falls through to the summary.
        /// </summary>
        public LineOverviewViewModel(LineSummary line, bool hasTopSpacingView = false, bool hasBottomSpacingView = false)
        {
            _line = line;
            HasTopSpacingView = hasTopSpacingView;
            HasBottomSpacingView = hasBottomSpacingView;
        }

        /// <summary>
        /// Leaves _line null, so every getter reads the usage object.
        /// </summary>
        public LineOverviewViewModel(LineUsage lineUsage, bool hasTopSpacingView = false, bool hasBottomSpacingView = false)
        {
            _lineUsage = lineUsage;
            HasTopSpacingView = hasTopSpacingView;
            HasBottomSpacingView = hasBottomSpacingView;
        }

        public string LineName {
            get {
                if (_lineUsage != null)
                {
                    return _lineUsage.LineName;
                }
                else
                {
                    return _line.LineName;
                }
            }
        }

        public string UsageAmount
        {
            get
            {
                if (_lineUsage != null)
                {
                    // A missing gigabyte total is passed on as 0 rather than null.
                    return LineUsageUtil.PrettyPrintUsage(_lineUsage?.TotalGigabytesUsed ?? 0);
                }
                else
                {
                    return LineUsageUtil.PrettyPrintUsage(_line?.DataTotal ?? 0);
                }
            }
        }

        public string AccessibilityLabel {
            get
            {
                // Rebuilt on each read by joining the current name and usage text with a space.
                return string.Format("{0} {1}", LineName, UsageAmount);
            }
        }

        public bool HasTopSpacingView
        {
            get
            {
                return _hasTopSpacingView;
            }

            set
            {
                SetProperty(ref _hasTopSpacingView, value);
                NotifyPropertyChanged(nameof(HasTopSpacingView));
            }
        }

        public bool HasBottomSpacingView
        {
            get
            {
                return _hasBottomSpacingView;
            }

            set
            {
                SetProperty(ref _hasBottomSpacingView, value);
                NotifyPropertyChanged(nameof(HasBottomSpacingView));
            }
        }
    }
}

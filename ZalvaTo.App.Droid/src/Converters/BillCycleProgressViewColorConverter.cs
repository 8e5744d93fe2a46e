/*
 * Binds a bool to a ProgressBar by coloring its progress track with dark_grey_three, and returns
 * the same bar that was passed to the constructor.
 */
using Android.Content;
using Android.Widget;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.Converters;

namespace ZalvaTo.App.Droid.Converters
{
    public class BillCycleProgressViewColorConverter : BaseConverter<bool, ProgressBar>
    {
        private readonly Context _context;
        private readonly ProgressBar _progressBar;

        public BillCycleProgressViewColorConverter(Context context, ProgressBar progressBar)
        {
            _context = context;
            _progressBar = progressBar;
        }

        protected override ProgressBar Convert(bool fromValue, object conversionHint)
        {
            // The bool value and the hint are not read, so every conversion sets this same color.
            int resourceId = Resource.Color.dark_grey_three;

            _progressBar.SetProgressTrackColor(_context, resourceId);

            return _progressBar;
        }
    }
}

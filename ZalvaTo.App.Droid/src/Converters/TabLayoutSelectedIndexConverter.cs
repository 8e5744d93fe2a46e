/*
 * Selects the tab at a bound index in a TabLayout and then restyles every tab. The selected tab
 * gets the rutledge_medium typeface and the others get rutledge_regular. The restyling reads each
 * tab's custom view as a TextView, such as the ones RecordLogTabLayoutConverter installs.
 */
using System;
using ZalvaTo.Lib.Core.Converters;
using ZalvaTo.App.Droid.Views;
using Android.Content;
using AndroidX.Fragment.App;
using Google.Android.Material.Tabs;
using AndroidX.ViewPager.Widget;
using Google.Android.Material.Internal;
using Android.Widget;
using Android.Graphics;
using ZalvaTo.App.Droid.Extensions;
using Android.Views;
using AndroidX.AppCompat.Widget;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.App.Droid.Factories;

namespace ZalvaTo.App.Droid.Converters
{
    public class TabLayoutSelectedIndexConverter : BaseConverter<int, TabLayout>
    {
        TabLayout _tabLayout;
        Context _context;

        public TabLayoutSelectedIndexConverter(TabLayout tabLayout, Context context)
        {
            _tabLayout = tabLayout;
            _context = context;
        }

        protected override TabLayout Convert(int fromValue, object conversionHint)
        {
            // An index outside the tab range makes GetTabAt return null, and the current selection
            // is left as it is.
            _tabLayout?.GetTabAt(fromValue)?.Select();

            // When the layout is null, the lifted comparison with a null TabCount is false, so the
            // loop is skipped.
            for (int i = 0; i < _tabLayout?.TabCount; i++)
            {
                TabLayout.Tab tabAtIndex = _tabLayout.GetTabAt(i);

                if(tabAtIndex != null)
                {
                    TextView tabTextView = tabAtIndex.CustomView as TextView;
                    // IsSelected is read after the Select call above, so the styling follows the
                    // new selection.
                    StyleTab(tabTextView, tabAtIndex.IsSelected);
                }
            }

            return _tabLayout;
        }

        private void StyleTab(TextView tabTextView, bool isSelected)
        {
            // A new FontManagerFactory is created for each tab styled.
            tabTextView.SetTypeface(new FontManagerFactory().ObtainTypeface(_context, isSelected ? "rutledge_medium" : "rutledge_regular"), TypefaceStyle.Normal);
        }
    }
}

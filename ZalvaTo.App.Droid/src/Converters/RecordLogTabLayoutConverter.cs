/*
 * Fills a SelectableTabLayout with one tab per record-log activity type and gives each tab a
 * styled TextView as its custom view. Convert first appends tabs titled through RecordLogUtil. It
 * then walks every tab in the layout, replaces the default label with a TextView that holds the
 * same text, and styles it through StyleTab. StyleTab centers the text, sets it to 16sp and colors
 * it from a ColorStateList keyed on the selected state. The colors depend on whether
 * IApplicationManager reports dark mode.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Google.Android.Material.Tabs;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Factories;
using ZalvaTo.App.Droid.Managers.Interfaces;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Converters;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Utils;

namespace ZalvaTo.App.Droid.Converters
{
    public class RecordLogTabLayoutConverter : BaseConverter<List<RecordLogActivityType>, SelectableTabLayout>
    {
        SelectableTabLayout _tabLayout;
        Context _context;

        public RecordLogTabLayoutConverter(SelectableTabLayout tabLayout, Context context)
        {
            _tabLayout = tabLayout;
            _context = context;
        }

        protected override SelectableTabLayout Convert(List<RecordLogActivityType> fromValue, object conversionHint)
        {
            // Tabs are appended, not replaced, so a second call to Convert adds another set after
            // the existing tabs.
            fromValue.ForEach(type =>
            {
                TabLayout.Tab newTab = _tabLayout.NewTab().SetText(RecordLogUtil.GetTitleForActivityType(type));
                _tabLayout.AddTab(newTab);
            });

            // This loop covers every tab in the layout, including tabs added before this call, and
            // each one gets a new TextView.
            for (int i = 0; i < _tabLayout.TabCount; i++)
            {
                TabLayout.Tab tabAtIndex = _tabLayout.GetTabAt(i);
                if (tabAtIndex != null)
                {
                    TextView tabTextView = new TextView(_context);
                    // The TextView replaces the tab's default label, so the title is copied onto
                    // it and styled here.
                    tabAtIndex.SetCustomView(tabTextView);
                    tabTextView.Text = tabAtIndex.Text;
                    StyleTab(tabTextView);
                }
            }

            return _tabLayout;
        }

        private void StyleTab(TextView tabTextView)
        {
            tabTextView.Gravity = GravityFlags.CenterHorizontal;
            tabTextView.SetTextSize(ComplexUnitType.Sp, 16f);
            tabTextView.SetTextColor(GetColorStateList(_context));
        }
        private static Android.Content.Res.ColorStateList GetColorStateList(Context context)
        {
            IApplicationManager applicationManager = DependencyContainer.Get<IApplicationManager>();
            // If the container has no IApplicationManager, light mode is assumed.
            bool isDarkModeTurnedOn = applicationManager != null && applicationManager.IsDarkModeTurnedOn;

            // The negated attribute matches the unselected state. ColorStateList uses the first
            // row whose states match, so an unselected tab takes the first color and a selected
            // tab the second.
            int[][] states = new int[][]
            {
                new int[] { -Android.Resource.Attribute.StateSelected },
                new int[] { Android.Resource.Attribute.StateSelected },
            };

            int[] colors = new int[]
            {
                ColorUtil.GetColor(context, Resource.Color.light_blue_three),
                ColorUtil.GetColor(context, Resource.Color.accent_blue),
            };

            int[] darkThemeColors = new int[]
            {
                ColorUtil.GetColor(context, Resource.Color.grey_three),
                ColorUtil.GetColor(context, Resource.Color.grey_three),
            };

            // In dark mode both states use grey_three, so selection does not change the text
            // color.
            int[] selectedColors = isDarkModeTurnedOn ? darkThemeColors : colors;
            return new Android.Content.Res.ColorStateList(states, selectedColors);
        }
    }
}

/*
 * Styles action bar and toolbar titles. SetTitle writes the plain title, then replaces it with a
 * formatted copy that carries a medium custom font and a colour chosen by dark mode. The two
 * private helpers walk the toolbar's direct children. They either stretch every TextView to full
 * width with centred text or return it to wrap-content with no gravity. Both copy the toolbar
 * title into its content description and then request a new layout.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Content;
using ZalvaTo.App.Droid.CustomViews;
using ZalvaTo.App.Droid.Factories;
using ZalvaTo.App.Droid.Managers.Interfaces;
using ZalvaTo.Lib.Core.Container;
using static Android.Views.ViewGroup;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace ZalvaTo.App.Droid.Extensions
{
    public static class ToolbarExtensions
    {
        public static void SetTitle(this ActionBar actionbar, Context context, string title)
        {
            // A null action bar or an empty title leaves the current title unchanged.
            if (actionbar == null || String.IsNullOrEmpty(title))
            {
                return;
            }

            actionbar.Title = title;

            IApplicationManager applicationManager = DependencyContainer.Get<IApplicationManager>();
            bool isDarkMode = applicationManager != null && applicationManager.IsDarkModeTurnedOn;

            // Dark mode uses primary_text, otherwise view_background. A missing
            // IApplicationManager counts as light mode.
            int titleColor = isDarkMode ? Resource.Color.primary_text : Resource.Color.view_background;

            // Both spans cover the whole title, from index 0 to its length.
            var spannytitle = new SpannableStringBuilder(title, 0, title.Length);
            spannytitle.SetSpan(new CustomFontSpan(context, FontStyle.Medium), 0, title.Length, SpanTypes.ExclusiveExclusive);
            spannytitle.SetSpan(new ForegroundColorSpan(new Color(ContextCompat.GetColor(context, titleColor))), 0, title.Length, SpanTypes.ExclusiveExclusive);
            actionbar.TitleFormatted = spannytitle;
        }

        private static void CenterTitle(this Toolbar toolbar)
        {
            for (var i = 0; i < toolbar.ChildCount; i++)
            {
                var view = toolbar.GetChildAt(i);
                if (view is TextView textView)
                {
                    // Every TextView child is treated as the title. The width change only takes
                    // effect after the RequestLayout call below.
                    textView.LayoutParameters.Width = LayoutParams.MatchParent;
                    textView.Gravity = GravityFlags.Center;
                    // The content description repeats the toolbar title for screen readers.
                    textView.ContentDescription = toolbar.Title;
                }
            }

            toolbar.RequestLayout();
        }

        private static void LeftAlignTitle(this Toolbar toolbar)
        {
            for (var i = 0; i < toolbar.ChildCount; i++)
            {
                var view = toolbar.GetChildAt(i);
                if (view is TextView textView)
                {
                    // Reverses CenterTitle's width and gravity changes on every TextView child.
                    textView.LayoutParameters.Width = LayoutParams.WrapContent;
                    textView.Gravity = GravityFlags.NoGravity;
                    textView.ContentDescription = toolbar.Title;
                }
            }

            toolbar.RequestLayout();
        }
    }
}

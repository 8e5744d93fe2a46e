/*
 * View helpers for several jobs: finding a child by id into a ref variable, wiring a single
 * replaceable tap callback, rendering HTML into a TextView, mapping TextColorType values to colour
 * resources and listing a ViewGroup's direct children. AddTapHandler and RemoveTapHandler work as
 * a pair. The caller keeps the handler each call returns and passes it back in, so the old
 * subscription is removed before a new one is added.
 */
using System;
using System.Collections.Generic;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.App.Droid.Extensions
{
    public static class ViewExtensions
    {
        /// <summary>
        /// Find View by Id in view
        /// </summary>
        /// <typeparam name="T">Type of View</typeparam>
        /// <param name="view">Corresponding View</param>
        /// <param name="control">Control for corresponding Id</param>
        /// <param name="id">Id of the view element</param>
        public static void FindView<T>(this View view, ref T control, int id) where T : View
        {
            // FindViewById returns null when no view has this id, so control can end up null.
            control = view.FindViewById<T>(id);
        }

        /// <summary>
        /// Add Tap Handler for a given View subclass.
        /// </summary>
        /// <param name="view">Corresponding View</param>
        /// <param name="onTap">Tap Handler</param>
        /// <param name="existingEventHandler">Existing Event Handler</param>
        /// <returns>New Event Handler</returns>
        public static EventHandler AddTapHandler(this View view, Action onTap, EventHandler existingEventHandler)
        {
            if (existingEventHandler != null)
            {
                // Removing the previous handler first keeps only one handler from this helper
                // attached. Passing null skips the removal and just adds the new handler.
                view.Click -= existingEventHandler;
            }

            var newHandler = new EventHandler((sender, e) =>
            {
                // A null onTap is allowed, and the click then does nothing.
                onTap?.Invoke();
            });

            view.Click += newHandler;

            // The caller must store this value to replace or remove the handler later.
            return newHandler;
        }

        /// <summary>
        /// Removes the tap handler
        /// </summary>
        /// <param name="view">Corresponding View</param>
        /// <param name="existingEventHandler">Existing Event Handler</param>
        public static void RemoveTapHandler(this View view, EventHandler existingEventHandler)
        {
            if (existingEventHandler != null)
            {
                view.Click -= existingEventHandler;
            }
        }

        public static void RenderRichContent(this TextView textView, string richContent)
        {
            // Null content leaves the current text in place, while an empty string clears it.
            if (richContent != null)
            {
                // Android N (API 24) and later use the overload with options in compact mode,
                // which separates block elements with single line breaks. Older versions use the
                // one-argument overload.
                var formattedText = Build.VERSION.SdkInt >= BuildVersionCodes.N
                    ? Html.FromHtml(richContent, FromHtmlOptions.ModeCompact)
                    : Html.FromHtml(richContent);
                textView.SetText(formattedText, TextView.BufferType.Spannable);
            }
        }

        public static void UpdateColorType(this TextView textView, TextColorType colorType)
        {
            // The colour is looked up through GetColorOff below.
            var color = colorType.GetColorOff(textView.Context);
            textView.SetTextColor(color);
        }

        public static Android.Graphics.Color GetColorOff(this TextColorType type, Android.Content.Context context)
        {
            // Feedback_Text_Primary and Feedback_Text_Brand map to the same colour, and any value
            // not listed falls back to body_text.
            return type switch
            {
                TextColorType.Success => Utils.ColorUtil.GetColor(context, Resource.Color.success_background),
                TextColorType.Alert => Utils.ColorUtil.GetColor(context, Resource.Color.alert_background),
                TextColorType.Feedback_Text_Brand => Utils.ColorUtil.GetColor(context, Resource.Color.feedback_text_brand),
                TextColorType.Feedback_Text_Helper => Utils.ColorUtil.GetColor(context, Resource.Color.feedback_text_helper),
                TextColorType.Feedback_Text_Loud => Utils.ColorUtil.GetColor(context, Resource.Color.feedback_text_loud),
                TextColorType.Feedback_Text_Negative => Utils.ColorUtil.GetColor(context, Resource.Color.feedback_text_negative),
                TextColorType.Ok => Utils.ColorUtil.GetColor(context, Resource.Color.body_text_green),
                TextColorType.Alternate => Utils.ColorUtil.GetColor(context, Resource.Color.body_text_orange),
                TextColorType.Feedback_Text_Primary => Utils.ColorUtil.GetColor(context, Resource.Color.feedback_text_brand),
                _ => Utils.ColorUtil.GetColor(context, Resource.Color.body_text),
            };
        }

        public static List<Android.Views.View> GetChildViews(this Android.Views.View view)
        {
            var children = new List<Android.Views.View>();
            // The view must be a ViewGroup, or the cast throws InvalidCastException. The child
            // count is read once before the loop, and the list keeps the children in index order.
            for (int i = 0, count = ((ViewGroup)view).ChildCount; i < count; i++)
            {
                children.Add(((ViewGroup)view).GetChildAt(i));
            }
            return children;
        }
    }
}

/*
 * Renders one action sheet option as a row with a text label and an optional icon, and sends taps
 * to a callback from the caller. The caller creates the row and then calls
 * SetupActionSheetButtonTextView. That call sets the title, colour, tap handler, accessibility and
 * icon from the ActionSheetButton model, and reads dark mode from the application manager to pick
 * the icon variant.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using ZalvaTo.Lib.Core.Models;
using System;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Managers.Interfaces;
using ZalvaTo.App.Droid.Helpers;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.App.Droid.Views
{
    public class ActionSheetButtonTextView : LinearLayout
    {
        /// <summary>
        /// Both child lookups run FindViewById on every access instead of caching the result, so
        /// they only resolve after a constructor has inflated the layout.
        /// </summary>
        private ImageView _actionSheetButtonImageView => FindViewById<ImageView>(Resource.Id.actionSheetButtonImageView);
        private BodyTextView _actionSheetButtonTextView => FindViewById<BodyTextView>(Resource.Id.actionSheetButtonTextView);

        private EventHandler _actionSheetEventHandler;

        private readonly IApplicationManager _applicationManager = DependencyContainer.Get<IApplicationManager>();

        public ActionSheetButtonTextView(Context context) : base(context)
        {
            LayoutInflater.From(context).Inflate(Resource.Layout.ActionSheetButtonView, this);
        }

        public ActionSheetButtonTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            LayoutInflater.From(context).Inflate(Resource.Layout.ActionSheetButtonView, this);
        }

        public void SetupActionSheetButtonTextView(ActionSheetButton button, Action onButtonClicked)
        {
            // Any button type other than Default gets the red text colour.
            var buttonColor = button.ButtonType == ActionSheetButtonType.Default
                ? ColorResources.PrimaryTextColor
                : ColorResources.RedColor;

            _actionSheetButtonTextView.Text = button.ButtonTitle;
            _actionSheetButtonTextView.SetThemeBasedTextColor(buttonColor);

            // The returned handler is stored and handed back to AddTapHandler on the next setup
            // call.
            _actionSheetEventHandler = this.AddTapHandler(onButtonClicked, _actionSheetEventHandler);

            // The whole row is announced as one element using the button title, and the image and
            // label are hidden from accessibility services so they are not read twice.
            ContentDescription = button.ButtonTitle;
            ImportantForAccessibility = ImportantForAccessibility.Yes;
            _actionSheetButtonImageView.ImportantForAccessibility = ImportantForAccessibility.No;
            _actionSheetButtonTextView.ImportantForAccessibility = ImportantForAccessibility.No;

            if (!string.IsNullOrWhiteSpace(button.ButtonImageTitle))
            {
                var imageTitle = button.ButtonImageTitle;
                if (_applicationManager?.IsDarkModeTurnedOn == true)
                {
                    // For example, an image title "share" looks up the drawable named "share_dark"
                    // when dark mode is on.
                    imageTitle += "_dark";
                }

                var resourceId = _actionSheetButtonImageView.Resources.GetIdentifier(imageTitle, "drawable", _actionSheetButtonImageView.Context.PackageName);
                _actionSheetButtonImageView.SetImageResource(resourceId);
            }
        }
    }
}

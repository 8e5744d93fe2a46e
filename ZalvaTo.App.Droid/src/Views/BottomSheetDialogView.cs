/*
 * Builds the body of a bottom sheet. For each button in an ActionSheetModel it creates an
 * ActionSheetButtonTextView, wires its tap and appends it to the inflated buttons container,
 * keeping the model's order.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using ZalvaTo.Lib.Core.Models;
using System;
using Android.Content.Res;
using ZalvaTo.App.Droid.Extensions;

namespace ZalvaTo.App.Droid.Views
{
    public class BottomSheetDialogView : LinearLayout
    {
        private LinearLayout ButtonsContainerView =>
                                    FindViewById<LinearLayout>(Resource.Id.buttonsContainer);

        public BottomSheetDialogView(Context context) : base(context)
        {
            LayoutInflater.From(context).Inflate(Resource.Layout.BottomSheetDialogView, this);
        }

        public BottomSheetDialogView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            LayoutInflater.From(context).Inflate(Resource.Layout.BottomSheetDialogView, this);
        }

        public void SetupActionSheet(ActionSheetModel actionSheetModel, Action onDismissDialog)
        {
            foreach (var button in actionSheetModel.Buttons)
            {
                var textView = new ActionSheetButtonTextView(Context);
                // A tap first runs the button's own OnButtonPressed and then the dismiss callback,
                // so the action fires before the dialog closes; either one may be null.
                textView.SetupActionSheetButtonTextView(button, () =>
                {
                    button.OnButtonPressed?.Invoke();
                    onDismissDialog?.Invoke();
                });

                // Rows are appended and never cleared, so calling SetupActionSheet twice shows
                // both sets of buttons.
                ButtonsContainerView.AddView(textView);
            }
        }
    }
}
